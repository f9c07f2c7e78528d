using System;

namespace SELRARIA.Utility
{
	public class TrimStringFromString
	{
		/// <summary>
		/// Removes part once from the end (fromEnd true) or the start of text, ignoring case, where
		/// text ends or starts with it; otherwise text comes back unchanged. E.g. "Gold_TaltaLor"
		/// less "_taltalor" from the end gives "Gold".
		/// </summary>
		public static string TrimFrom(string text, string part, bool fromEnd)
		{
			if (fromEnd && text.EndsWith(part, StringComparison.OrdinalIgnoreCase))
			{
				return text.Substring(0, text.Length - part.Length);
			}
			if (!fromEnd && text.StartsWith(part, StringComparison.OrdinalIgnoreCase))
			{
				return text.Substring(part.Length);
			}
			return text;
		}
	}
}
