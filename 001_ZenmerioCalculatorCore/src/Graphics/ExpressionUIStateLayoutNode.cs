/*
 * Pairs an expression element with the UI state it draws, forwarding cursor lookup, ascent and
 * descent, measuring, clearing and drawing to that element. PrepareUpdate is where a new state
 * arrives. If the current element accepts the state it is updated in place; otherwise it is
 * replaced by a freshly built default content element. Cursor and copy-paste frames resolve NaN to
 * an empty rectangle rather than passing it on.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal class ExpressionUIStateLayoutNode:
		DrawerModelLayoutNode<IExpressionUIState, IExpressionElement>,
		IExpressionUIStateLayoutNode
	{
		public ExpressionUIStateLayoutNode(
			FamilyDrawer family,
			IExpressionUIState euiState,
			IExpressionElement node):
			base(family, euiState, node)
		{
            LayoutNode = node;
            DrawerModel = euiState;
			Family = family;
		}

		// IGetCursorInfo
		public TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			var result = base.LayoutNode.GetCursorInfoForLocation(touchLocation);
			return result;
		}

        // IGetMinAscent
        public float GetMinAscent()
		{
			// The element must implement IGetMinAscent, otherwise this cast throws
			// InvalidCastException; the same holds for IGetMinDescent in the next method.
			var result = ((IGetMinAscent)base.LayoutNode).GetMinAscent();
			return result;
		}

        // Zenmerio.Common.IGetMinDescent
        public float GetMinDescent()
		{
			var result = ((IGetMinDescent)base.LayoutNode).GetMinDescent();
			return result;
		}

        public void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate, DummyTreeOwningExpressionContentElement parent, ICurrentExpressionContext context)
		{
            // The state is stored before either branch, so GetExpressionUIState reports it whether
            // the element is updated or replaced.
            DrawerModel = state;
			var node = LayoutNode;
			if (node != null && node.CanUpdate(state))
			{
				node.PrepareUpdate(state, invalidate);
                return;
            }

			// Reached when there is no element yet or it cannot take this state. The replacement
			// is built under the given parent and context and becomes the new layout node.
			node = ExpressionElementFactories.DefaultExpressionContentElement(parent, state, context);
            base.LayoutNode = node;
		}

		// IClearLayout
		public void ClearLayoutTree(ElementChildTypes childTypes)
		{
			LayoutNode.ClearLayoutTree(childTypes);
		}

		public void LocalDraw(GraphicsContext g)
		{
            LocalDraw(g, new PointF());
		}

        public void LocalDraw(GraphicsContext g, PointF origin)
		{
			var el = LayoutNode;

			// The transforming context wraps g for this draw and is disposed on leaving the block.
			// Every child type is drawn recursively, starting at origin.
			using (var transformingContext = TransformingGraphicsContexts.GetOrCreate(g))
			{
				var dtype = ElementChildTypes.All;
				transformingContext.RecursiveDraw(el, origin, dtype);
			}
		}

		public RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
            // A NaN frame is resolved to an empty RectangleF, so CopyPasteBounds can use this
            // result as its fallback.
            var result = LayoutNode.GetCursorFrame(adjustForMyPadding).ResolveNaN(new RectangleF());
			return result;
		}

		public RectangleF CopyPasteBounds()
		{
			var el = LayoutNode;
			var content = el as ExpressionContentElement;
            // Only an ExpressionContentElement supplies copy-paste bounds. Any other element
            // yields NaN here and falls through to the padded cursor frame.
            var result = content?.CopyPasteBounds() ?? RectangleFAdditions.NaN;
			if (result.IsNaN())
			{
				result = GetCursorFrame(true);
			}

			return result;
		}

		public override void Measure(SizeF available)
		{
			LayoutNode.Measure(available);
		}

		public IExpressionUIState GetExpressionUIState()
		{
            var result = DrawerModel;
            return result;
		}

        public string ToShortString()
        {
            var result = ObjectNamer.GetTypeNameWithoutBacktick(this);
            return result;
        }

        public virtual IEnumerable<object> GetTreeDescriptionChildren()
        {
            yield return LayoutNode;
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }
    }
}
