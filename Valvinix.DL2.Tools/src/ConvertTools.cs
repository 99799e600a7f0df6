namespace Valvinix.DL2.Tools
{
	public sealed class ConvertTools
	{
		private ConvertTools()
		{
		}

		/// <summary>
		/// The number in the text, or defaultValue when the text is null or not a number.
		/// </summary>
		public static int GetInt(string text, int defaultValue)
		{
			int value;
			return int.TryParse(text, out value) ? value : defaultValue;
		}
	}
}
