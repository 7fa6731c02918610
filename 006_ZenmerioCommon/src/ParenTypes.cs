/*
 * Named pairs of opening and closing delimiter strings; None is a pair of empty strings, so text
 * can be wrapped without adding brackets.
 */
namespace Zenmerio.Common
{
	public class ParenType
	{
		public string Open { get; private set; }
		public string Close { get; private set; }

		public ParenType(string open, string close)
		{
			Open = open;
			Close = close;
		}
	}

	public static class ParenTypes
	{
		public static ParenType Parens = new ParenType("(", ")");
		public static ParenType SquareBrackets = new ParenType("[", "]");
		public static ParenType CurlyBraces = new ParenType("{", "}");
		public static ParenType None = new ParenType("", "");
	}
}
