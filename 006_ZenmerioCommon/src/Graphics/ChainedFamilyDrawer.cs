/*
 * Resolves a drawer for a model by asking an ordered set of child families in turn and returning
 * the first non-null answer, so the order of ChildFactories sets priority. Every overload repeats
 * the same loop for its own model type, and each call walks ChildFactories again, so a lazy
 * sequence is re-evaluated every time. When the set is empty or every child returns null, the
 * result is null. An exception thrown by a child, such as DefaultDrawer's grid overload, leaves
 * the loop and reaches the caller.
 */
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Grid;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
	internal class ChainedFamilyDrawer : FamilyDrawer
	{
		/// <summary>
		/// Can be replaced after construction, and the next GetDrawer call uses the new sequence. A
		/// null value makes the foreach throw.
		/// </summary>
		public IEnumerable<FamilyDrawer> ChildFactories { get; set; }
		public ChainedFamilyDrawer(IEnumerable<FamilyDrawer> childFactories)
		{
			ChildFactories = childFactories;
		}
		public override IModelDrawer<DotDrawerModel> GetDrawer(DotDrawerModel model)
		{
			// Example: with children [custom, DefaultDrawer] and a text model, if custom returns
			// null the loop goes on and DefaultDrawer's ModelDrawers.Text is returned.
			IModelDrawer<DotDrawerModel> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}
		public override IModelDrawer<TextElementModel> GetDrawer(TextElementModel model)
		{
			IModelDrawer<TextElementModel> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}
		public override IModelDrawer<TextWithHint> GetDrawer(TextWithHint model)
		{
			IModelDrawer<TextWithHint> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}

		public override IModelDrawer<ConcreteExpressionUIStateGrid> GetDrawer(ConcreteExpressionUIStateGrid grid)
		{
			IModelDrawer<ConcreteExpressionUIStateGrid> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(grid);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}

		public override IModelDrawer<HorizontalLineDrawerModel> GetDrawer(HorizontalLineDrawerModel model)
		{
			IModelDrawer<HorizontalLineDrawerModel> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}

		public override IModelDrawer<ExpressionUIStateList> GetDrawer(ExpressionUIStateList model)
		{
			IModelDrawer<ExpressionUIStateList> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}

		public override IModelDrawer<ImageDrawerModel> GetDrawer(ImageDrawerModel image)
		{
			IModelDrawer<ImageDrawerModel> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(image);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}

		public override IModelDrawer<TextExpressionUIState> GetDrawer(TextExpressionUIState model)
		{
			IModelDrawer<TextExpressionUIState> toReturn = null;
			foreach (var childFactory in ChildFactories)
			{
				toReturn = childFactory.GetDrawer(model);
				if (toReturn != null)
				{
					break;
				}
			}
			return toReturn;
		}
	}
}
