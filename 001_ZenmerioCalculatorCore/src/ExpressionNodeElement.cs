/*
 * Element for a nailable expression state. The element factory builds one content element for the
 * state's root and one for each root child that carries content state. On arrange, the root is
 * sized by the state's remeasure rule and each child is placed by its nail relative to the root
 * rectangle. Everything is then shifted so that the union of the root's measured rectangle and the
 * nailed children starts at the origin. A new nailable state rebuilds all these elements, while
 * ascent, descent, measurement and drawing go to visitors, DrawerStatics and the default family
 * drawer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Nailing;


namespace Zenmerio.Calculator.Core
{
    internal partial class ExpressionNodeElement
        :
        ExpressionContentElement,
        IDrawerElement<NailableExpressionUIState>
    {
        /// <summary>
        /// Null when the current state is not a NailableExpressionUIState.
        /// </summary>
        public NailableExpressionUIState NailableExpressionUIState => ExpressionUIState as NailableExpressionUIState;

        public NailableExpressionUIState GetSpecificDrawerModel() => NailableExpressionUIState;

        /// <summary>
        /// The element of the root state, and one element per root child that has content state.
        /// </summary>
        public ExpressionContentElement Root { get; private set; }
        public List<IExpressionElement> RootChildren { get; private set; }

        /// <summary>
        /// The context passed up is null, so the factory receives a null context for the root and
        /// every child.
        /// </summary>
        public ExpressionNodeElement(IElement parent, NailableExpressionUIState state) : base(parent, state,null)
        {
            CreateRootElements(state);
        }

        /// <summary>
        /// Replaces Root and RootChildren outright. Children whose ContentState is null get no
        /// element, so RootChildren can be shorter than the state's root child list; arranging
        /// filters the same way to keep the indexes in line.
        /// </summary>
        void CreateRootElements(NailableExpressionUIState state)
        {
            var rootState = state.Root;
            Root = AbstractExpressionElementFactory.CreateExpressionContentElement(this, rootState, _Context);
            RootChildren = new List<IExpressionElement>();
            foreach (var child in state.GetRootChildren())
            {
                var childState = child.ContentState;
                if (childState != null)
                {
                    var childElement = AbstractExpressionElementFactory.CreateExpressionContentElement(this, childState, _Context);
                    RootChildren.Add(childElement);

                }
            }
        }


        /// <summary>
        /// The cast assumes Root implements IGetArranged.
        /// </summary>
        public override RectangleF GetNailTarget()
        {
            return ((IGetArranged) Root).GetArranged();
        }

        public sealed override float GetMinAscent()
        {
            return MinAscentGettingEuiStateVisitor.GetMinAscent(this);
        }
        public sealed override float GetMinDescent()
        {
            return MinDescentGettingEuiStateVisitor.GetMinDescent(this);
        }

        public override string ToShortString()
        {
            return $"{base.ToShortString()} {ExpressionUIState.ToDebugString()}";
        }

        /// <summary>
        /// Root always comes first, followed by the children in state order.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return Root;
            foreach (var childElement in RootChildren)
            {
                yield return childElement;
            }
        }

        /// <summary>
        /// Accepts only states of the nailable type.
        /// </summary>
        public override bool CanUpdate(IExpressionUIState state)
        {
            return state.StateType == ExpressionUIStateType.Nailable;
        }

        public override RectangleF GetCursorFrame(bool adjustForMyPadding)
        {
            // A NaN rectangle, since this element has no cursor of its own.
            return RectangleFAdditions.NaN;
        }

        public override ThicknessF GetPadding()
        {
            return this.GetPaddingViaSS();
        }

        public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
        {
            CommonDebug.BreakPoint();
            return null;
        }


        /// <summary>
        /// The root and its nailed children are built again from the new state, so e.g. x³ taking
        /// the place of x² shows its own superscript.
        /// </summary>
        public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {
            // The new state should be nailable, as CanUpdate checks, because the rebuild reads it
            // through the NailableExpressionUIState cast.
            ExpressionUIState = state;
            CreateRootElements(NailableExpressionUIState);
        }
        
        public override IDrawer GetDrawer()
        {
            return FamilyDrawers.Default;
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            return DrawerStatics.DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable, this);
        }

        /// <summary>
        /// Only the resolved size is used, so the rectangle sits at the origin.
        /// </summary>
        public RectangleF RootRect(SizeF rootMeasured, SizeF internalSize)
        {
            var state = ExpressionUIState;
            var adjustedSize = state.ResolveRemeasure(rootMeasured, internalSize);
            return adjustedSize.ToRectangleF();
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var rootElement = Root;
            var rootOriginalSize = rootElement.Measured;
            var rootNewSize = Root.GetExpressionUIState().ResolveRemeasure(rootOriginalSize, internalSize);
            var rootRect = rootNewSize.ToRectangleF();
            // When the state resolves the root to a different size, the root takes that width and
            // height and is arranged at that size before being placed.
            if (rootNewSize != rootOriginalSize)
            {
                rootElement.Width = rootNewSize.Width;
                rootElement.Height = rootNewSize.Height;
                rootElement.Arrange(rootNewSize);
            }
            // The root is placed at the origin at its resolved size.
            rootElement.Arrange(rootRect);

            var rootChildCount = RootChildren.Count;
            // This is filtered exactly as in CreateRootElements, so entry i here is the state of
            // RootChildren[i].
            var nestedRootStates = NailableExpressionUIState.GetRootChildren().Where(child => child.ContentState != null).ToList();
            // The union starts from the root's original measured size, not the resolved one.
            var rootChildRect = rootOriginalSize.ToRectangleF();
            for (var i = 0; i < rootChildCount; i++)
            {
                var childElement = RootChildren[i];
                // Stops when there are more child elements than content states, which leaves the
                // remaining elements unarranged.
                if (nestedRootStates.Count <= i)
                {
                    //bad model
                    break;
                }
                var childSize = childElement.Measured;
                var xPad = (float) childElement.GetPadding().Left;
                var nail = nestedRootStates[i].ArrangeNail;
                // Each child is placed from its own measured size, the root rectangle and its
                // nail.
                var nailedChildRect = childSize.WithNail(rootRect, nail, this);
                childElement.Arrange(nailedChildRect);
                rootChildRect = RectangleFAdditions.UnionNanAware(rootChildRect, nailedChildRect);
            }

            // For example, a superscript nailed at (10, -6) makes the union start at (0, -6), so
            // everything moves by (0, 6) and the topmost content sits at y = 0.
            var transform = rootChildRect.Location.Times(-1);
            Root.TranslateArranged(transform);
            foreach (var childElement in RootChildren)
            {
                childElement.TranslateArranged(transform);
            }
        }
    }
}
