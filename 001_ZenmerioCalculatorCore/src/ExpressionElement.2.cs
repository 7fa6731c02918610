/*
 * Wraps an expression content element in a scrolling container and forwards the update and cursor
 * calls to it. PrepareUpdate is the main path: it may clear the content's layout and caches,
 * updates the content, and lays it out again at the current arranged size. It then turns the
 * content's cursor frame into a suggested scroll so the cursor stays in view, and finally re-arms
 * cursor change notification.
 */
using System.Drawing;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Resources;

using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core {
	public class ExpressionElement<TContent> : ScrollElement<TContent>, IExpressionElement
		where TContent : ExpressionContentElement {


		#region Init
		public ExpressionElement(TContent content)
			: base(content.ParentScrollDirection) {

			this.ContentElement = content;
		}

		#endregion

		#region Update
		public bool CanUpdate(AbstractExpressionUIState state) {
			IExpressionElement expression = this.ContentElement;
			bool canUpdate = expression.CanUpdate(state);
			return canUpdate;
		}

		/// <summary>
		/// The steps run in a fixed order, because the cursor frame read below must come from the
		/// layout done after the content update.
		/// </summary>
		public void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate) {
			IExpressionElement expression = this.ContentElement;
			InvalidationType contentInvalidate =
				invalidate.InvalidationTypeForChildren;
			if (invalidate.ShouldPrepareForInvalidation) {
				expression.ClearLayoutTree(ElementChildTypes.All);
				expression.ClearAllCachesTree(ElementChildTypes.All);
			}

			// Children receive the invalidation derived for children, not the one passed in.
			expression.PrepareUpdate(state, contentInvalidate);

			// Kinda weird, but since it scrolls, unusual.
			this.LayoutContent(this.Arranged.Size);

			RectangleF cursorFrame = expression.GetCursorFrame();
			// A null rectangle means the content has no laid-out cursor; in that case any earlier
			// SuggestedScroll is left as it was.
			if (!cursorFrame.IsNullRectangle()) {
				var scrollPosition = new ScrollViewScrollPosition(cursorFrame);
				var scrollModel = new ScrollViewScrollModel(scrollPosition, true);
				this.SuggestedScroll = scrollModel;
			}

			// Prepare for the next cursor attempt
			expression.PrepareNotifyCursorChanges();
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

		public TextExpressionContentElement TextContentElement {
			get {
				// Returns null when the content is another kind of expression content element,
				// because this uses as rather than a cast.
				var contentElement = (ExpressionContentElement)ContentElement;
				var textContentElement = contentElement as TextExpressionContentElement;
				return textContentElement;
			}
		}

		public void SetAllAlignment(ChildArrangeStrategy strategy) {
			var contentElement = (ExpressionContentElement)ContentElement;
			contentElement.RequestArrangeStrategy(strategy);
		}
	}
}
