/*
 * Visitor base with one empty overload for each of the three nailable kinds. Subclasses override
 * the overloads they handle, and each node's AcceptNailableVisitor picks its own overload.
 */
#region

using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class NailableExpressionUIStateVisitor
	{
		public virtual void Visit(SuperscriptExpressionUIState state)
		{
		}

		public virtual void Visit(FractionExpressionUIState state)
		{
		}

		public virtual void Visit(SquareRootExpressionUIState state)
		{
		}
	}
}
