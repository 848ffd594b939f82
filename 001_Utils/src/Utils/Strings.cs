/*
 * Text helpers: a guaranteed last character (path separators) and file-name-safe text.
 */
using System.Globalization;
using System.Text;

namespace Utils
{
	public class Strings
	{
		/// <summary>
		/// Appends c unless the text already ends with it.
		/// </summary>
		public static void SetLastChar(ref string s, char c)
		{
			if (s.Length == 0 || s[s.Length - 1] != c)
				s += c;
		}

		/// <summary>
		/// "Môj profil 1" becomes "Mojprofil1".
		/// </summary>
		public static string RemoveDiacriticsAndWhiteSpaces(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in s.Normalize(NormalizationForm.FormD))
			{
				if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark && !char.IsWhiteSpace(c))
					sb.Append(c);
			}
			return sb.ToString().Normalize(NormalizationForm.FormC);
		}
	}
}
