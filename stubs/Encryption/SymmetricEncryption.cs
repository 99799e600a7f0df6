// STAND-IN for the outside library that decrypts upgrade packages (namespace Encryption). Its key
// comes from a hidden string that nothing here decodes, so this replacement makes no key and
// refuses every decryption: an upgrade started on the fixture stand-in ends in this refusal.
using System.Security.Cryptography;

namespace Encryption
{
	public static class SymmetricEncryption
	{
		public static string GeneratePasswordDecryptionString(byte seed)
		{
			return "";
		}

		public static string DecryptString(string cipherText, string key)
		{
			throw new CryptographicException("Decryption refused: the upgrade package key is not available here.");
		}

		public static void DecryptFile(string inputFile, string outputFile, string password, object progress)
		{
			throw new CryptographicException("Decryption refused: the upgrade package key is not available here.");
		}
	}
}
