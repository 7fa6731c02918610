/*
 * Leaf token whose meaning lies wholly in its text. TokenType is worked out again from Text on
 * every read, so setting Text changes the type; nesting changes, spacing hints and DigitText all
 * follow from that text, and Clone copies the text together with its attributes passed through
 * CloneOrNull.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;


namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public class TreeTextToken : TreeTokenLeaf, IDigitText
	{
		public static TreeTokenType GetTreeTokenType(String treeTextTokenText)
		{
			TreeTokenType result;
			// The match is exact: only these single characters get a type, and anything else,
			// including " +" with a space or "sin(", is NONE.
			switch (treeTextTokenText) 
			{
			case "+":
				result = TreeTokenType.ADD;
				break;
			case "-":
				result = TreeTokenType.SUBTRACT;
				break;
			case "*":
				result = TreeTokenType.MULTIPLY;
				break;
			case "/":
				result = TreeTokenType.DIVIDE;
				break;
			case "^":
				result = TreeTokenType.POW;
				break;
			case ",":
				result = TreeTokenType.COMMA;
				break;
			case "(":
				result = TreeTokenType.LEFTPAREN;
				break;
			case ")":
				result = TreeTokenType.RIGHTPAREN;
				break;
			case "E":
				result = TreeTokenType.E;
				break;
			case "{":
				result = TreeTokenType.LEFTBRACE;
				break;
			case "}":
				result = TreeTokenType.RIGHTBRACE;
				break;
			default:
				result = TreeTokenType.NONE;
				break;
			}
			return result;
		}
		protected TreeTextToken()
		{
		}
		public TreeTextToken(String text)
		{
			Text = text;
		}
		public override Boolean IsComma()
		{
			return (TokenType == TreeTokenType.COMMA);
		}
		public override Int32 EncodingWantsSpaceAfter()
		{
			// Each type maps to a fixed hint; a comma gives 3 after it, the five arithmetic
			// operators -1, and opening brackets -2.
			switch (TokenType)
			{
				case TreeTokenType.COMMA:
					return 3;
				case TreeTokenType.ADD:
				case TreeTokenType.SUBTRACT:
				case TreeTokenType.MULTIPLY:
				case TreeTokenType.DIVIDE:
				case TreeTokenType.POW:
					return -1;
				case TreeTokenType.BOOLEAN:
					return 1;
				case TreeTokenType.LEFTPAREN:
				case TreeTokenType.LEFTBRACE:
					return -2;
				default:
					return 0;
			}
		}
		public override Int32 EncodingWantsSpaceBefore()
		{
			// Before a token the hints differ: commas and closing brackets give -2, operators -1,
			// anything else 0.
			switch (TokenType)
			{
				case TreeTokenType.COMMA:
					return -2;
				case TreeTokenType.ADD:
				case TreeTokenType.SUBTRACT:
				case TreeTokenType.MULTIPLY:
				case TreeTokenType.DIVIDE:
				case TreeTokenType.POW:
					return -1;
				case TreeTokenType.RIGHTPAREN:
				case TreeTokenType.RIGHTBRACE:
					return -2;
				default:
					return 0;
			}
		}
		protected TreeTextToken(String text, AttributeCollection attributes)
			: base(attributes)
		{
			Text = text;
		}
		/// <summary>
		/// TokenType reads this on each call, so no cached type goes stale when it changes.
		/// </summary>
		internal String Text { get; set; }
		public override TreeTokenType TokenType
		{
			get
			{
				return GetTreeTokenType(Text);
			}
		}
		public Int32 GetNestingLevelChange(String open, String close)
		{
			// Text is trimmed, then an opener only has to end the text while a closer must be the
			// whole of it: "sin(" gives 1, " ) " gives -1, and "x" gives 0.
			String trimText = Text.Trim();
			int result = 0;
			if (trimText.EndsWithInvariant(open))
			{
				result = 1;
			}
			else if (trimText == close)
			{
				result = -1;
			}
			return result;
		}
		public override String GetLocalEncodingWithoutAttributes(EncodingAttributeHandling handling)
		{
			return GetText();
		}
		public override Int32 GetParenNestingLevelChange()
		{
			return GetNestingLevelChange("(", ")");
		}
		public override Int32 GetBraceNestingLevelChange()
		{
			return GetNestingLevelChange("{", "}");
		}
		public override String DisplayStringWithoutAttributes
		{
			get
			{
				return Text;
			}
		}
		protected String GetText()
		{
			return Text;
		}
		public override void Accept(ITreeTokenVisitor visitor)
		{
			visitor.Visit(this);
		}
		public TreeTextToken(TreeTextToken otherToken)
			: this(otherToken.Text, AttributeCollection.CloneOrNull(otherToken.GetAttributes(false)))
		{
		}
		public override ITreeToken Clone()
		{
			return new TreeTextToken(this);
		}

		public virtual String DigitText
		{
			get
			{
				// Only a trimmed "E" or "-" counts as digit text; every other text, including "+",
				// returns null.
				var trimmed = Text.Trim();
				return ((trimmed == "E" || trimmed == "-") ? trimmed : null);
			}
		}
	}
}
