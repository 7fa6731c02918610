namespace Zenmerio.Calculator.Core.Expressions.Formatting
{
	/// <summary>
	/// A format a FormatRule applies to a range of characters.
	/// </summary>
	internal interface IFormat
	{
	}
}
