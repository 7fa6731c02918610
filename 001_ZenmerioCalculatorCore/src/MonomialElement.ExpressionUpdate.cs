/*
 * Represents one term of the polynomial editor, holding a power label, an expression element and a
 * button. Incoming UI states are styled, given "0" as ghosted text, handed to the expression
 * element and kept as the last known state; only text states are accepted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using ScrollDirection = Zenmerio.Common.Graphics.ScrollDirection;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core
{ 
    internal partial class MonomialElement
    {
        /// <summary>
        /// Written only by PrepareUpdate, after the expression element has taken the state.
        /// </summary>
        private TextExpressionUIState _LastKnownState;

        public MonomialElement(IElement parent, ICurrentExpressionContext context, int degree, bool isDegreeTerm) : base(parent)
        {
            CreateChildren(context, degree, isDegreeTerm);
        }

        public void PrepareUpdate(TextExpressionUIState state, InvalidationTime invalidate)
        {
            var styleSheet = GetStyleSheet();
            styleSheet.Apply(state);
            // The style sheet is applied first, so the state is fully styled before
            // ExpressionElement receives it.
            state.SetStyleSheetGhostedText("0");
            ExpressionElement.PrepareUpdate(state, invalidate);
            _LastKnownState = state;
        }

        /// <summary>
        /// Always NullRect, so this term reports no cursor frame.
        /// </summary>
        public RectangleF GetCursorFrame()
        {
            return RectangleFAdditions.NullRect;
        }

        public void PrepareNotifyCursorChanges()
        {
            //no-op
        }

        public bool CanUpdate(AbstractExpressionUIState state)
        {
           var result = state.IsText();
            return result;
        }

        public void PrepareUpdate(AbstractExpressionUIState state, InvalidationTime invalidate)
        {
           var state2 = state as TextExpressionUIState;
            // Non-text states are dropped silently, which matches CanUpdate, since that accepts
            // only states where IsText holds.
            if (state2 == null) { return;}
            PrepareUpdate(state2, invalidate);
        }

        private PowerElement PowerElement {get;set;}
        private IExpressionElement ExpressionElement { get; set; }
        private ButtonElement ButtonElement {get;set;}
        public int degree {get;set;}
        
        public void CreateButtonElement()
        {
            // Overwrites any button set earlier with the InvisibleButtonElement value.
            var result = ButtonElement.InvisibleButtonElement;
            ButtonElement = result;
        }

        public void SetButtonPressAction(Action action)
        {
            // ButtonElement must already be set, for example by CreateButtonElement, before an
            // action can be attached.
            var buttonElement = ButtonElement;
            buttonElement.PressAction = action;
        }
    }
}
