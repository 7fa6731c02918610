
/*
 * Abstract base for expression states that report a minimum ascent and descent, leaving both to
 * subclasses.
 */
namespace Zenmerio.Common.Graphics.Expressions
{
	public abstract class AscentDescentExpressionUIState : AbstractExpressionUIState, IGetMinAscentDescent
	{
		public abstract float GetMinAscent();
		public abstract float GetMinDescent();

		protected AscentDescentExpressionUIState()
		{ }
	}
}
