using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
    /// <summary>
    /// String helpers: culture-free comparisons, prefixes and suffixes, the quote escaping of the
    /// verbatim encodings, plural words.
    /// </summary>
    public static class StringAdditions
    {
        public static bool StartsWithInvariant(this string s, string prefix)
        {
            return s.StartsWith(prefix, StringComparison.Ordinal);
        }

        public static bool StartsWithInvariantIgnoreCase(this string s, string prefix)
        {
            return s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        public static bool EndsWithInvariant(this string s, string suffix)
        {
            return s.EndsWith(suffix, StringComparison.Ordinal);
        }

        public static int IndexOfInvariant(this string s, string value)
        {
            return s.IndexOf(value, StringComparison.Ordinal);
        }

        public static bool ContainsInvariant(this string s, string value)
        {
            return s.IndexOf(value, StringComparison.Ordinal) != -1;
        }

        public static bool ContainsInvariantIgnoreCase(this string s, string value)
        {
            return s.IndexOf(value, StringComparison.OrdinalIgnoreCase) != -1;
        }

        /// <summary>
        /// The string without one leading prefix; unchanged when it does not start with it.
        /// </summary>
        public static string RemovePrefix(this string s, string prefix, bool ignoreCase = false)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return s.StartsWith(prefix, comparison) ? s.Substring(prefix.Length) : s;
        }

        /// <summary>
        /// The string without one trailing suffix; unchanged when it does not end with it.
        /// </summary>
        public static string RemoveSuffix(this string s, string suffix, bool ignoreCase = false)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return s.EndsWith(suffix, comparison) ? s.Substring(0, s.Length - suffix.Length) : s;
        }

        /// <summary>
        /// The string ending in the suffix, adding it only when missing: "sin" and "sin(" both give
        /// "sin(".
        /// </summary>
        public static string StringWithSuffix(this string s, string suffix)
        {
            return s.EndsWith(suffix, StringComparison.Ordinal) ? s : s + suffix;
        }

        /// <summary>
        /// The text before the first occurrence of the marker, or all of it when there is none.
        /// </summary>
        public static string SubstringToFirstOccurrence(this string s, string marker)
        {
            var index = s.IndexOf(marker, StringComparison.Ordinal);
            return index == -1 ? s : s.Substring(0, index);
        }

        /// <summary>
        /// "row".PluralString(3, true) gives "3 rows", one gives "1 row"; without the count just the
        /// word.
        /// </summary>
        public static string PluralString(this string singular, int count, bool includeCount)
        {
            var word = count == 1 ? singular : singular + "s";
            return includeCount ? count + " " + word : word;
        }

        /// <summary>
        /// The lines of the text, split at \r\n, \n or \r.
        /// </summary>
        public static string[] SplitIntoLines(this string s)
        {
            return s.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Drops the grouping commas of numbers: a comma with a digit on each side.
        /// </summary>
        public static string RemoveNumberCommas(this string s)
        {
            return System.Text.RegularExpressions.Regex.Replace(s, "(?<=[0-9]),(?=[0-9])", "");
        }

        /// <summary>
        /// Whether value stands in s once spaces are removed from both; with wholeString the two
        /// must be equal rather than one contain the other.
        /// </summary>
        public static bool ContainsIgnoreSpaces(this string s, string value, bool ignoreCase, bool wholeString)
        {
            if (s == null || value == null)
            {
                return false;
            }
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var text = s.Replace(" ", "");
            var sought = value.Replace(" ", "");
            return wholeString ? string.Equals(text, sought, comparison) : text.IndexOf(sought, comparison) >= 0;
        }

        /// <summary>
        /// The string as a one-entry list; LINQ's ToList on a string would give its characters.
        /// </summary>
        public static List<string> ToList(this string s)
        {
            return new List<string> { s };
        }

        public static string WrapInQuotes(string s)
        {
            return "\"" + s + "\"";
        }

        public static string FirstNonempty(params string[] candidates)
        {
            return candidates.FirstOrDefault(s => !string.IsNullOrEmpty(s));
        }

        /// <summary>
        /// How many times the string starts with the prefix in a row, e.g. 2 for "++x" and "+".
        /// </summary>
        public static int PrefixCount(string s, string prefix)
        {
            var count = 0;
            if (string.IsNullOrEmpty(prefix)) return 0;
            while (s.IndexOf(prefix, count * prefix.Length, StringComparison.Ordinal) == count * prefix.Length)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Writes a quote as two, the verbatim-string form the encodings use: a"b gives a""b.
        /// </summary>
        public static string EscapeQuotes(string s)
        {
            return s.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Reverses EscapeQuotes when asked to.
        /// </summary>
        public static string UnescapeQuotesIf(string s, bool shouldUnescape)
        {
            return shouldUnescape ? s.Replace("\"\"", "\"") : s;
        }

        /// <summary>
        /// One of the decimal digits 0 to 9.
        /// </summary>
        public static bool IsDigit(this char c)
        {
            return c >= '0' && c <= '9';
        }

        /// <summary>
        /// A character the string lexer reads as part of a name.
        /// </summary>
        public static bool IsLexerAlphaLetter(this char c)
        {
            return char.IsLetter(c);
        }

        /// <summary>
        /// A name character or the underscore, after which a following name would run on.
        /// </summary>
        public static bool IsLexerLetter(this char c)
        {
            return c.IsLexerAlphaLetter() || c == '_';
        }

        /// <summary>
        /// Splits a space-separated list of inserts; percent codes inside an item ("%20" for a space)
        /// are decoded.
        /// </summary>
        public static List<string> ToHumanFriendlyList(this string s)
        {
            return s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString)
                .ToList();
        }

        /// <summary>
        /// False for null, empty and all-blank strings.
        /// </summary>
        public static bool IsNotWhiteSpace(this string s)
        {
            return !string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// Reads "name value" lines into a table: each line splits at its first space; blank lines
        /// are skipped and a later line overrides an earlier one of the same name.
        /// </summary>
        public static Dictionary<string, string> FromSpaceAndLinebreakDelimitedString(this string s)
        {
            var result = new Dictionary<string, string>();
            foreach (var rawLine in s.Split('\n'))
            {
                var line = rawLine.TrimEnd('\r');
                if (line.Length == 0)
                    continue;
                var space = line.IndexOf(' ');
                if (space < 0)
                    result[line] = "";
                else
                    result[line.Substring(0, space)] = line.Substring(space + 1);
            }
            return result;
        }

        /// <summary>
        /// The length, with null counting as empty.
        /// </summary>
        public static int SafeLength(this string s)
        {
            return s == null ? 0 : s.Length;
        }

        /// <summary>
        /// The text after the first occurrence of the marker, or all of it when there is none.
        /// </summary>
        public static string SubstringFromFirstOccurrence(this string s, string marker)
        {
            var index = s.IndexOf(marker, StringComparison.Ordinal);
            return index == -1 ? s : s.Substring(index + marker.Length);
        }

        /// <summary>
        /// The text without any of the characters listed in chars.
        /// </summary>
        public static string RemoveCharactersInString(this string s, string chars)
        {
            return new string(s.Where(c => chars.IndexOf(c) < 0).ToArray());
        }

        /// <summary>
        /// The text without any whitespace characters, e.g. "Snow White" gives "SnowWhite".
        /// </summary>
        public static string RemoveWhitespace(this string s)
        {
            return new string(s.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// The text without the lines the predicate picks; a null predicate keeps every line.
        /// </summary>
        public static string RemoveLines(this string s, Predicate<string> remove)
        {
            if (remove == null)
                return s;
            return string.Join("\n", s.Split('\n').Where(line => !remove(line.TrimEnd('\r'))));
        }
    }
}
