// STAND-IN for the StarBurn SDK, the library that drives a CD/DVD burner (a device), which can't be had here:
// its licence registration. The program registers the key its code holds; this stand-in keeps the
// key it is given and checks nothing.
namespace StarBurn
{
	public interface CRegistration
	{
		void SetLicenseKey(string key);
		void Free();
	}

	public class CRegistrationClass : CRegistration
	{
		private string licenseKey;

		public void SetLicenseKey(string key)
		{
			licenseKey = key;
		}

		public void Free()
		{
			licenseKey = null;
		}
	}
}
