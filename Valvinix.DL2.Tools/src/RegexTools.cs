using System.Text.RegularExpressions;

namespace Valvinix.DL2.Tools
{
	public sealed class RegexTools
	{
		private RegexTools()
		{
		}

		/// <summary>
		/// Returns the named group of the first match, or defaultValue when there is no match or
		/// the group took no part in it.
		/// </summary>
		public static string GetGroupItem(string input, Regex regex, string groupName, string defaultValue)
		{
			Match match = regex.Match(input);
			if (match.Success && match.Groups[groupName].Success)
				return match.Groups[groupName].Value;
			return defaultValue;
		}

		public static string GetGroupItem(string input, string pattern, RegexOptions options, string groupName, string defaultValue)
		{
			return GetGroupItem(input, new Regex(pattern, options), groupName, defaultValue);
		}
	}
}
