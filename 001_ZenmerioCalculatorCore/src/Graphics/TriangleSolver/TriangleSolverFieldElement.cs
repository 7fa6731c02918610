/*
 * Displays one labelled triangle-solver value as a row of expression parts: a constant "name="
 * prefix, the content state, and a degree-sign suffix for fields created with one. The row is
 * rebuilt into a wrapped expression content element on creation and on every update. The element
 * is created on the first call and updated in place after that. An invisible button covers the
 * whole field, while the content occupies the right three quarters. Prefix and suffix states are
 * created on first use and then cached.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions;


namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
    partial class TriangleSolverFieldElement : Element
    {
        public TriangleSolverFieldElement(IElement parent, string fieldName, bool withDegreeSign)
            : base(parent)
        {
            // Both values are set before CreateChildren, because the content, prefix and suffix
            // states read them.
            this.HasDegreeSign = withDegreeSign;
            this.FieldName = fieldName;
            CreateChildren();
        }

        public void CreateInvisibleButton()
        {
            AttributedString a = AttributedString.SharedInvisibleAttributedString;
            // The button is laid out over the field's full bounds in ArrangeChildrenIfPossible.
            InvisibleButton = ButtonElements.Create(this, a, null);
        }


        private TextExpressionUIState PrefixState
        {
            get
            {
                // Built once and cached, so changing FieldName later does not change the prefix.
                if (this._PrefixState == null)
                {
                    this._PrefixState = CreatePrefixState();
                }
                return this._PrefixState;
            }
        }

        private TextExpressionUIState CreatePrefixState()
        {
            // For example, the field "B" gets the prefix "B=".
            TextExpressionUIState state = TextExpressionUIStates.Constant(this.FieldName + "=");
            CalculatorStyleSheets.EnteredTriangleSolverField.Apply(state);
            return state;
        }

        private TextExpressionUIState CreateContentState()
        {
            // The comparison is case-sensitive, so only the field named "a" starts editable; "A"
            // and the other fields get non-editable empty content.
            bool isEditable = this.FieldName == "a";
            return TextExpressionUIStates.Create("", 0, isEditable, null, true);
        }

        private TextExpressionUIState SuffixState
        {
            get
            {
                if (this._SuffixState == null)
                {
                    this._SuffixState = CreateSuffixState();
                }
                return this._SuffixState;
            }
        }

        private TextExpressionUIState CreateSuffixState()
        {
            return TextExpressionUIStates.Constant(this.HasDegreeSign ? "°" : "");
        }

        /// <summary>
        /// The yield order sets the left-to-right order of the parts in the row.
        /// </summary>
        private IEnumerable<IExpressionUIState> ComponentUIStates()
        {
            yield return this.PrefixState;
            yield return this._ContentState;
            if (this.HasDegreeSign)
            {
                yield return this.SuffixState;
            }
        }

        public void CreateOrUpdateContentElement(TextExpressionUIState state, bool invalidate)
        {
            // The state is stored before the list is built, because ComponentUIStates yields
            // _ContentState.
            this._ContentState = state;
            ExpressionUIStateList list = new ExpressionUIStateList(this.ComponentUIStates(), ExpressionUIStateType.Row);
            CalculatorStyleSheets.EnteredTriangleSolverField.Apply(list);
            
            DummyTreeOwningExpressionContentElement element = this.ContentElement;
            if (element == null)
            {
                element = ExpressionElementFactories.WrappedExpressionContentElement(this, list, null, ExpressionTouchHandlings.None);
                this.ContentElement = element;
            }
            else
            {
                // The same flag decides both the invalidation time and whether ReLayoutInPlace
                // invalidates.
                InvalidationTime time = invalidate ? InvalidationTimes.Now : InvalidationTimes.Later;
                element.PrepareUpdate(list, time);
                element.ReLayoutInPlace(invalidate);
            }
        }

        /// <summary>
        /// Rebuilds the whole row around the stored content state without replacing it.
        /// </summary>
        public void UpdateWithExistingState(bool invalidate)
        {
            this.CreateOrUpdateContentElement(this._ContentState, invalidate);
        }

        public void CreateChildren()
        {
            // No invalidation is requested during construction.
            this.CreateOrUpdateContentElement(this.CreateContentState(), invalidate: false);
            this.CreateInvisibleButton();
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement element = this.ContentElement;
            IElement button = this.InvisibleButton;

            yield return element;
            yield return button;
        }

        protected override void ArrangeChildrenIfPossible()
        {
            ButtonElement button = this.InvisibleButton;
            RectangleF layout = this.Bounds();

            button.Layout(layout);

            DummyTreeOwningExpressionContentElement content = this.ContentElement;
            RectangleF contentLayout = layout;

            float fractionOnLeft = 0.25f;
            // For example, a width of 200 gives a start of 50, so the content is 150 wide and
            // placed at X 50.
            float horizontalStart = (contentLayout.Width * fractionOnLeft).RoundToFloat();
            contentLayout.Width = contentLayout.Width - horizontalStart;
            contentLayout.X = horizontalStart;

            // The minimum size equals the target region, so the content fills its three-quarter
            // area.
            content.MinWidth = contentLayout.Width;
            content.MinHeight = contentLayout.Height;

            content.Arrange(contentLayout);
        }


        public void UpdateExpression(TextExpressionUIState state, bool invalidate)
        {
            CreateOrUpdateContentElement(state, invalidate);
        }
    }
}
