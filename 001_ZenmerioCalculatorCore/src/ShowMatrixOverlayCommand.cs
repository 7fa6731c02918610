/*
 * When run for real with a ButtonElement as data, it looks up the stored matrix named by the
 * button's text. It builds a calculator top-level expression view of that matrix, styled with the
 * matrix overlay style sheet. It wraps that view in a button element and adds it as a keyboard
 * overlay, passing the pressed button along. The command records no undo.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core {
	internal class ShowMatrixOverlayCommand : CommandBase<IWindowActionScreenContext> {
		public ShowMatrixOverlayCommand() : base() {
			
		}

		public override bool DoExecute(IWindowActionScreenContext context, object data, bool really) {
			// When really is false, nothing is built, yet true is still returned.
			if (really) {
				var button = data as ButtonElement;
				if (CommonDebug.ReturningNullCheck(button)) {
					string name = button.Text;
	
					var tokenExpr = context.GetExpressionStoreViaWM().MatrixNamed(name).Expression; 
					var expressionUIState = Expressions.ExpressionUIStateFactories.CalculatorTopLevel.FromToken(tokenExpr, context, false);
					expressionUIState.SetStyleSheet(context.GetMatrixOverlaySSViaWM());
					
					var expressionElement = Graphics.ExpressionElementFactories.WrappedExpressionContentElement(null, expressionUIState, context as ICurrentExpressionContext, Graphics.ExpressionTouchHandlings.None);
					
					var ioElem = ButtonElements.Wrapper(
				      (b) => expressionElement
				      , (b,i) => {
				      	// The wrapper's second callback removes the overlay only when its parent
				      	// is a KeyboardElement; otherwise it does nothing.
				      	KeyboardElement keyboard = i.GetParent() as KeyboardElement;
				      	if (AnyType.ReturningNullCheck(keyboard)) {
				      		keyboard.RemoveOverlay(i);
				      	}
				      	
				      } 
			      );
			      
			      
					var g = context as IGetKeyboard;
					if (CommonDebug.ReturningNullCheck(g)) {
						g
					      .AddKeyboardOverlay(ioElem,button);
					} 
				} 
			} 
			return true;
			
		}

		public override UndoHandling GetUndoHandling(IActionContext target) {
			return UndoHandlings.None;
		}
	}
}
