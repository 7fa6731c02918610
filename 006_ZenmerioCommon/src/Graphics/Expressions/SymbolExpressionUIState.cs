/*
 * Shared base for symbol nodes: it reports the Symbol state type, never has an editing child, and
 * takes the whole available rectangle as its drawing bounds.
 */
#region

using System.Drawing;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	internal abstract class SymbolExpressionUIState : AbstractExpressionUIState
	{
		public SymbolExpressionUIState() : base()
		{
		}

		public override ExpressionUIStateType StateType =>
			ExpressionUIStateType.Symbol;

		public override IExpressionUIState GetEditingChild()
		{
			return null;
		}
		
		public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return available;
		}
	}
}
