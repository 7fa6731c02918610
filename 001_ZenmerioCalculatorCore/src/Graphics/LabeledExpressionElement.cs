/*
 * Puts a labeled expression row in a horizontally scrolling container and keeps the cursor in view
 * after each update. A text state update goes down to the content. The content's layout is then
 * cleared and rebuilt at the current arranged size, and the cursor's position becomes a suggested
 * scroll. The cursor frame query and the notification call are forwarded to the content.
 */
using System.Drawing;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Resources;

using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;


namespace Zenmerio.Calculator.Core.Graphics {
	public class LabeledExpressionElement : ScrollElement<LabeledExpressionContentElement>, IExpressionElement {

		#region Init
		public LabeledExpressionElement(
				TextExpressionUIState state, ICurrentExpressionContext context,
				bool movesCursorWhenTouched)
			: base(ScrollDirection.Horizontal) {

			var expression = new LabeledExpressionContentElement(ScrollDirection.Horizontal,
				state, context, movesCursorWhenTouched);
			this.ContentElement = expression;
		}
		#endregion

		#region Update
		public bool CanUpdate(AbstractExpressionUIState state) {
			IExpressionElement expression = this.ContentElement;
			bool canUpdate = expression.CanUpdate(state);
			return canUpdate;
		}

		public void PrepareUpdate(TextExpressionUIState state, InvalidationType invalidate) {
			var expression = this.ContentElement;
			InvalidationType contentInvalidate =
				invalidate.InvalidationTypeForChildren;
			// Clearing the whole layout tree before LayoutContent makes every descendant be
			// measured and arranged again with the new text, so the cursor rectangle read next
			// reflects it.
			expression.Update(state, contentInvalidate);
			expression.ClearLayoutTree(ElementChildTypes.All);

			SizeF arranged = Arranged.Size;
			LayoutContent(arranged);

			#region Cursor Hack...
			// The cursor's rectangle is relative to the text expression, so it is shifted by that
			// expression's X inside the labeled row. The Y offset is left out, so the scroll
			// target ignores where the expression sits vertically. For example, a cursor at x 15
			// in an expression at x 40 gives a target at x 55.
			RectangleF cursorRectInTextContent = expression.ExpressionElement.Cursor.Arranged;
			RectangleF textContentArranged = expression.ExpressionElement.Arranged;

			// Get rid of the expression's vertical bias
			var textContentOffset = new PointF(textContentArranged.X, 0);
			RectangleF expressionSpaceCursorFrame = cursorRectInTextContent.Plus(textContentOffset);

			// Prepare for the next cursor attempt
			var scrollPosition = new ScrollViewScrollPosition(expressionSpaceCursorFrame);
			var scrollModel = new ScrollViewScrollModel(scrollPosition, true);
			this.SuggestedScroll = scrollModel;
			#endregion
		}

		/// <summary>
		/// Label content only knows how to be updated by a TextUIState
		/// (there's no updating the label itself at this point
		/// </summary>
		/// <param name="state"></param>
		public void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate) {
			var myState = state as TextExpressionUIState;
			if (myState == null) {
				return;
			}
			this.PrepareUpdate(myState, invalidate);
		}

		public RectangleF GetCursorFrame() {
			IExpressionElement expression = this.ContentElement;
			RectangleF cursorFrame = expression.GetCursorFrame();
			return cursorFrame;
		}

		public void PrepareNotifyCursorChanges() {
			IExpressionElement expression = this.ContentElement;
			expression.PrepareNotifyCursorChanges();
		}

		#endregion
	}
}
