/*
 * Pairs a format with a start and end position; only the constructor sets the three values,
 * because the setters are private.
 */
namespace Zenmerio.Calculator.Core.Expressions.Formatting
{
	internal class FormatRule
	{
		public FormatRule(IFormat format, int startPos, int endPos)
		{
			this.Format = format;
			this.StartPos = startPos;
			this.EndPos = endPos;
		}

		public IFormat Format { get; private set; }
		public int StartPos { get; private set; }
		public int EndPos { get; private set; }
	}
}
