/*
 * Fallback family that maps each model type to a shared drawer from ModelDrawers, with a few
 * special cases.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.MeasureFamily;

namespace Zenmerio.Common.Graphics
{
	public class DefaultDrawer : FamilyDrawer
	{
		public override IModelDrawer<ListDrawerModel> GetDrawer(ListDrawerModel list)
		{
			// A new ListDrawer is built on each call and given this family, so list children are
			// resolved by DefaultDrawer itself, not by any chain that wraps it.
			return new ListDrawer(this, FamilyMeasureStrategiesN.AskingColumn);
		}

		public override IModelDrawer<TextElementModel> GetDrawer(TextElementModel model)
		{
			return ModelDrawers.Text;
		}

		public override IModelDrawer<TextWithHint> GetDrawer(TextWithHint twh)
		{
			return ModelDrawers.TextWithHint;
		}

		public override IModelDrawer<TextExpressionUIState> GetDrawer(TextExpressionUIState state)
		{
			return ModelDrawers.TextExpression;
		}
		public override IModelDrawer<HorizontalLineDrawerModel> GetDrawer(HorizontalLineDrawerModel model)
		{
			return ModelDrawers.HorizontalLine;
		}

		public override IModelDrawer<ConcreteExpressionUIStateGrid> GetDrawer(ConcreteExpressionUIStateGrid grid)
		{
			// Grid models get no drawer here. The call throws BreakingException, which also ends a
			// ChainedFamilyDrawer search that reaches this family.
			throw new BreakingException();
		}

		public override IModelDrawer<ImageDrawerModel> GetDrawer(ImageDrawerModel image)
		{
			return ModelDrawers.Image;
		}

		public override IModelDrawer<ExpressionUIStateList> GetDrawer(ExpressionUIStateList list)
		{
			// Only row lists get a drawer. Any other StateType yields null, which lets a chain go
			// on to later families.
			if(list.StateType == ExpressionUIStateType.Row)
			{
				return ModelDrawers.ExpressionRow;
			}
			return null;
		}

		public override IModelDrawer<DotDrawerModel> GetDrawer(DotDrawerModel model)
		{
			return ModelDrawers.Dot;
		}
	}
}
