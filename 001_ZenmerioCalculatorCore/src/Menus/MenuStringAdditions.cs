using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Menus
{
	/// <summary>
	/// Text trimming the menu entries use on key strings and copied lists.
	/// </summary>
	internal static class MenuStringAdditions
	{
		/// <summary>
		/// The text after the first occurrence of the marker, or all of it when there is none:
		/// "a@Display=b}".SubstringFromFirstOccurrence("@Display=") gives "b}".
		/// </summary>
		public static string SubstringFromFirstOccurrence(this string s, string marker)
		{
			var index = s.IndexOf(marker, StringComparison.Ordinal);
			return index == -1 ? s : s.Substring(index + marker.Length);
		}

		/// <summary>
		/// The text without any of the given characters: "sin(x, y)" less "(,) " gives "sinxy".
		/// </summary>
		public static string RemoveCharactersInString(this string s, string characters)
		{
			return new string(s.Where(c => characters.IndexOf(c) == -1).ToArray());
		}

		/// <summary>
		/// The text without the lines the predicate picks; a null predicate keeps every line.
		/// </summary>
		public static string RemoveLines(this string s, Predicate<string> removeLine)
		{
			if (removeLine == null)
			{
				return s;
			}
			var kept = s.Split('\n').Where(line => !removeLine(line));
			return string.Join("\n", kept);
		}
	}
}
