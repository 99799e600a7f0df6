/*
 * Reads and writes registry values under a RegistryRoot or an open RegistryKey. Readers go through
 * GetValue, which gives null for a missing key or value; each public reader then maps null to its
 * default. Writers go through SetValue. Number readers parse text with ConvertTools.GetInt.
 */
using System;
using Microsoft.Win32;

namespace Valvinix.DL2.Tools
{
	public enum RegistryRoot
	{
		HKeyCurrentUser,
		HKeyLocalMachine
	}

	/// <summary>
	/// Reads and writes values under a registry root. A missing key or value reads as the default
	/// given; a write creates the key.
	/// </summary>
	public sealed class RegistryTools
	{
		private RegistryTools()
		{
		}

		private static RegistryKey GetRootKey(RegistryRoot root)
		{
			// Any root other than HKeyCurrentUser maps to LocalMachine.
			return root == RegistryRoot.HKeyCurrentUser ? Registry.CurrentUser : Registry.LocalMachine;
		}

		public static bool DoesKeyExist(RegistryKey root, string key)
		{
			// OpenSubKey gives null for a missing key; using accepts null, and disposes an opened
			// key.
			using (RegistryKey subKey = root.OpenSubKey(key))
			{
				return subKey != null;
			}
		}

		public static bool DoesKeyExist(RegistryRoot root, string key)
		{
			return DoesKeyExist(GetRootKey(root), key);
		}

		public static void DeleteKey(RegistryKey root, string key)
		{
			// Removes the key with all its subkeys.
			root.DeleteSubKeyTree(key);
		}

		private static object GetValue(RegistryKey root, string key, string name)
		{
			using (RegistryKey subKey = root.OpenSubKey(key))
			{
				return subKey == null ? null : subKey.GetValue(name);
			}
		}

		private static void SetValue(RegistryKey root, string key, string name, object value)
		{
			// CreateSubKey opens the key when it exists, so a write never fails for a missing key.
			using (RegistryKey subKey = root.CreateSubKey(key))
			{
				subKey.SetValue(name, value);
			}
		}

		public static string GetStringValue(RegistryKey root, string key, string name, string defaultValue)
		{
			object value = GetValue(root, key, name);
			return value == null ? defaultValue : value.ToString();
		}

		/// <summary>
		/// Reads a number kept as text; text that is not a number reads as the default.
		/// </summary>
		public static int GetStringValue(RegistryKey root, string key, string name, int defaultValue)
		{
			// A null default lets a missing value reach GetInt as null, which yields defaultValue;
			// "42" reads as 42, "abc" as defaultValue.
			return ConvertTools.GetInt(GetStringValue(root, key, name, null), defaultValue);
		}

		public static void SetStringValue(RegistryKey root, string key, string name, string value)
		{
			SetValue(root, key, name, value);
		}

		public static void SetStringValue(RegistryRoot root, string key, string name, string value)
		{
			SetStringValue(GetRootKey(root), key, name, value);
		}

		public static int GetDWordValue(RegistryKey root, string key, string name, int defaultValue)
		{
			object value = GetValue(root, key, name);
			// A DWORD comes back as int and is used as it is; any other value, such as the string
			// "7", is parsed as text, giving 7.
			return value is int ? (int)value : ConvertTools.GetInt(value == null ? null : value.ToString(), defaultValue);
		}

		public static int GetDWordValue(RegistryRoot root, string key, string name, int defaultValue)
		{
			return GetDWordValue(GetRootKey(root), key, name, defaultValue);
		}

		public static void SetDWordValue(RegistryRoot root, string key, string name, int value)
		{
			SetValue(GetRootKey(root), key, name, value);
		}
	}
}
