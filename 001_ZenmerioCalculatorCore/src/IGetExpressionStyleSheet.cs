/*
 * Returns the object's expression style sheet.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IGetExpressionStyleSheet
	{
		ExpressionStyleSheet GetStyleSheet ();
	}
}
