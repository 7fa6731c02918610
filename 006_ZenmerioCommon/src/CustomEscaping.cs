using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// A reversible (or, where named so, many-to-one) rewriting of text so that it can sit inside a
	/// format that gives some characters a meaning. The escape sequences are percent codes, so
	/// percent itself is escaped first and restored last.
	/// </summary>
	public abstract class CustomEscaping
	{
		public const string EscapedPercent = "%25";
		public const string EscapedSingleQuote = "%27";
		public const string EscapedComma = "%2C";
		public const string EscapedRightBrace = "%7D";
		public const string EscapedSpace = "%20";
		public const string EscapedTab = "%09";
		public const string EscapedNewline = "%0A";
		public const string EscapedReturn = "%0D";

		/// <summary>
		/// Null stays null.
		/// </summary>
		public string Escape(string s)
		{
			return s == null ? null : DoEscape(s);
		}

		public string Unescape(string s)
		{
			return s == null ? null : DoUnescape(s);
		}

		protected abstract string DoEscape(string s);

		protected abstract string DoUnescape(string s);
	}

	/// <summary>
	/// Keeps text readable in files split at whitespace: only percent and whitespace are escaped.
	/// With emptyToMarker an empty text is written as "X" (and a text "X" escaped), so empty cells
	/// keep their place.
	/// </summary>
	public class HumanFriendlyQuoteEscaping : CustomEscaping
	{
		public const string EmptyMarker = "X";
		const string EscapedMarker = "%58";

		public bool EmptyToMarker { get; private set; }

		public HumanFriendlyQuoteEscaping(bool emptyToMarker)
		{
			EmptyToMarker = emptyToMarker;
		}

		protected override string DoEscape(string s)
		{
			if (EmptyToMarker)
			{
				if (s.Length == 0)
				{
					return EmptyMarker;
				}
				if (s == EmptyMarker)
				{
					return EscapedMarker;
				}
			}
			return s
				.Replace("%", EscapedPercent)
				.Replace(" ", EscapedSpace)
				.Replace("\t", EscapedTab)
				.Replace("\n", EscapedNewline)
				.Replace("\r", EscapedReturn);
		}

		protected override string DoUnescape(string s)
		{
			if (EmptyToMarker)
			{
				if (s == EmptyMarker)
				{
					return "";
				}
				if (s == EscapedMarker)
				{
					return EmptyMarker;
				}
			}
			return s
				.Replace(EscapedReturn, "\r")
				.Replace(EscapedNewline, "\n")
				.Replace(EscapedTab, "\t")
				.Replace(EscapedSpace, " ")
				.Replace(EscapedPercent, "%");
		}
	}

	/// <summary>
	/// Makes a user's name into a file name: every character a file system refuses becomes "-".
	/// Many names map to one, so unescaping gives the file name as it is.
	/// </summary>
	public class HumanFriendlyFilenameManyToOneEscaping : CustomEscaping
	{
		static readonly char[] Refused = { '/', '\\', ':', '*', '?', '"', '<', '>', '|' };

		protected override string DoEscape(string s)
		{
			return new string(s.Select(c => Refused.Contains(c) || char.IsControl(c) ? '-' : c).ToArray());
		}

		protected override string DoUnescape(string s)
		{
			return s;
		}
	}

	public static class CustomEscapings
	{
		/// <summary>
		/// For attribute values inside an encoding ("key=value,key=value"): percent, comma and
		/// right brace.
		/// </summary>
		public static CustomEscaping Attribute { get; } = new AttributeEscaping();

		/// <summary>
		/// For single-quoted strings in saved files.
		/// </summary>
		public static CustomEscaping SingleQuotesOnly { get; } = new SingleQuotesOnlyEscaping();

		/// <summary>
		/// For data cells in whitespace-separated text: empty cells become "X".
		/// </summary>
		public static CustomEscaping HumanFriendlyXToEmpty { get; } = new HumanFriendlyQuoteEscaping(true);

		public static CustomEscaping HumanFriendlyFilenameManyToOne { get; } = new HumanFriendlyFilenameManyToOneEscaping();
	}
}
