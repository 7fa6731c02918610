using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands.Calculator;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;


namespace Zenmerio.Calculator.Core {
    /// <summary>
    /// Scrollable content that shows an expression state, taking its background and text colour
    /// from that state's style sheet.
    /// </summary>
    public abstract partial class ExpressionContentElement
    {

		protected AbstractExpressionUIState ExpressionUIState { get; set; }

        public ExpressionContentElement(AbstractExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched) :
		base(direction)
        {
			// The background is read from the state's style sheet once, at construction, so later
			// style sheet changes do not reach it.
			BackgroundColor = state.BackgroundColor;
            ExpressionUIState = state;
            MovesCursorWhenTouched = movesCursorWhenTouched;
            _Context = context;

            // The horizontal padding is a quarter millimetre on screen but never less than 2;
            // vertical padding is zero.
            var screenScale = Screen.MainScreen.ScreenMM(0.25f);
            if (screenScale < 2) screenScale = 2;
			Padding = new ThicknessF((LinearMeasure)screenScale, (LinearMeasure)0, (LinearMeasure)screenScale, (LinearMeasure)0);
        }


        public bool MovesCursorWhenTouched { get; set; }

		protected ICurrentExpressionContext _Context { get; set; }

		public virtual void PrepareNotifyCursorChanges()
		{
			
		}

		public abstract RectangleF GetCursorFrame();

		public abstract bool CanUpdate(AbstractExpressionUIState state);

		public abstract void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate);

    }
}
