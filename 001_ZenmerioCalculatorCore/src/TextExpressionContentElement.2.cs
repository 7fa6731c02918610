/*
 * Adds cursor, system keyboard, touch and layout handling to a single-line text expression content
 * element. The text UI state decides whether the cursor is in editing or static state. The
 * cursor's frame is worked out from font metrics and from the width of the text before the cursor
 * index. A touch moves the cursor through a command run on the current context, and system
 * keystrokes go to the context registered with SetWantsSystemKeyboard. Measuring is done by a
 * shared stateless text drawer, while arranging only places the cursor.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;

using Zenmerio.Common;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core {
	public partial class TextExpressionContentElement {

		CursorElement _Cursor;


		#region Init

		public TextExpressionContentElement(
				TextExpressionUIState state, ICurrentExpressionContext context,
				ScrollDirection direction, bool movesCursorWhenTouched)
				 : base(state, context, direction, movesCursorWhenTouched) {

			// The cursor must exist before PrepareUpdate runs, because UpdateCursor sets its state
			// and attaches it as a native child.
			CursorState cursorState = state.Editing ? CursorState.Editing : CursorState.Static;
			CreateCursor(cursorState);
			InvalidationType invalidate = InvalidationTypes.None;
			PrepareUpdate(state, invalidate);
		}

		#endregion
		#region Text Properties
		#endregion

		// Override because the cursor could change...
		public override IEnumerable<IElement> GetDefaultChildren() {
			var children = new List<IElement>();

			// Once the cursor has been returned while editing, the flag keeps it among the
			// children after editing stops; a null cursor gives no children.
			if (this.HaveEverReturnedCursorChild || this.ExpressionUIState.GetEditing()) {
				if (this.Cursor != null) {
					HaveEverReturnedCursorChild = true;
					children.Add(this.Cursor);
				}
			}
			return children;
		}

		#region Drawer

		public StatelessTextExpressionDrawer Drawer {
			get { return StatelessExpressionDrawers.Text; }
		}
		#endregion

		public override RectangleF GetCursorFrame() {
			CursorElement cursor = this.Cursor;
			// A missing cursor, or one without layout, gives the null rectangle, which callers
			// check for before scrolling.
			if (cursor == null || !cursor.HasLayout) {
				return RectangleFAdditions.NullRect;
			}
			return cursor.Arranged;
		}

		public void InsertTextFromSystemKeypress(string text) {
			var context = this._SystemKeyboardKeypressContext;
			context.InsertTextFromSystemKeypress(text);
		}

		public void HandleSystemDeleteKeypress() {
			var context = this._SystemKeyboardKeypressContext;
			context.HandleSystemDeleteKeypress();
		}

		IHandleSystemKeypress _SystemKeyboardKeypressContext { get; set; }

		public void SetWantsSystemKeyboard(IHandleSystemKeypress context) {
			_SystemKeyboardKeypressContext = context;
		}

		protected override bool GetWantsSystemKeyboardInternal() {
			var context = _SystemKeyboardKeypressContext;
			bool wantsKeyboard = context != null;
			return wantsKeyboard;
		}

		/// <summary>
		/// Clearing the context first makes the wants-keyboard check report false from then on.
		/// </summary>
		public override bool TryHideSystemKeyboard() {
			_SystemKeyboardKeypressContext = null;
			return base.TryHideSystemKeyboard();
		}

		#region Touch Handling
		bool HandleTouches(List<PointF> locationsOfSortedTouches) {
			ICurrentExpressionContext context = _Context;
			if (context != null) {
				bool scrolling = this.IsScrolling();
				bool movesCursor = this.MovesCursorWhenTouched;
				// Only a single touch moves the cursor, and only while the view is not scrolling,
				// so a scrolling drag does not also move it. Every other case returns false and
				// leaves the touch unhandled here.
				if (movesCursor && !scrolling) {
					int count = locationsOfSortedTouches.Count;
					if (count == 1) {
						PointF location = locationsOfSortedTouches[0];
						float index = GetCursorIndexForLocation(location);
						MoveCursorToCommand cmd = new MoveCursorToCommand(index);
						cmd.ExecuteAndUpdate(context, null);
						return true;
					}
				}
			}
			return false;
		}

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches) {
			return HandleTouches(locationsOfSortedTouches);
		}

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches) {
			return HandleTouches(locationsOfSortedTouches);
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches) {
			return HandleTouches(locationsOfSortedTouches);
		}

		public override void TouchesCancelled(List<PointF> locationsOfSortedTouches) {
			return;
		}
		#endregion

		#region Update
		public override bool CanUpdate(AbstractExpressionUIState state) {
			bool canUpdate = state.IsText;
			return canUpdate;
		}

		public virtual void PrepareUpdate(TextExpressionUIState state, InvalidationType invalidate) {
			this.ExpressionUIState = state;
			UpdateCursor(state, invalidate);
		}

		public override void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate) {
			var myState = state as TextExpressionUIState;
			if (myState == null) {
				return;
			}
			this.PrepareUpdate(myState, invalidate);
		}
		#endregion

		#region Cursor Operations
		public CursorState CursorState {
			get { return _Cursor.State; }
			set { _Cursor.State = value; }
		}

		public CursorElement Cursor {
			get { return _Cursor; }
			set {
				_Cursor = value;
			}
		}

		/// <summary>
		/// Turns a touch X into a text position by removing the text's start offset and the
		/// platform fudge. For example, a touch at 70 with the text starting at 50 and a fudge of 2
		/// gives 18, which the attributed string maps to a cursor index.
		/// </summary>
		public float GetCursorIndexForLocation(PointF screenLocation) {
			float x = screenLocation.X;
			string text = Text;
			float startX = this.TextXForCursorLocationCalculations;
			float fudge = GetCursorFudge();
			float xInText = x - startX - fudge;
			AttributedString attrText = this.AttributedText;
			float index = attrText.SingleLineCursorIndexForX(xInText);
			return index;
		}

		protected void UpdateCursor(TextExpressionUIState state, InvalidationType invalidate) {
			bool editing = state.Editing;
			var cursor = this.Cursor;
			if (cursor != null) {
				// The cursor is attached as a native child only while it has no native element.
				cursor.State = editing ? CursorState.Editing : CursorState.Static;
				if (cursor.GetNativeElement() == null) {
					((IElement)this).AddNativeChild(cursor);
				}
			}

			bool needsInvalidationPreparing = invalidate.ShouldPrepareForInvalidation;
			if (needsInvalidationPreparing) {
				// Basically, if editing changed, the cursor frame may have significantly 
				// changed....
				this.PrepareNotifyCursorChanges();
			}
		}

		bool HaveEverReturnedCursorChild { get; set; }
		#endregion

		int CursorIndex {
			get {
				TextExpressionUIState state = this.GetTextExpressionUIState();
				int index = state.CursorIndex;
				return index;
			}
		}

		public override void PrepareNotifyCursorChanges() {
			var cursor = this.Cursor;
			if (cursor != null) {
				// The old cursor layout is always dropped. It is rebuilt only when this element
				// has layout; otherwise GetCursorFrame returns the null rectangle until the cursor
				// is arranged again.
				cursor.ClearLayout();
				// Prepare for the next cursor attempt
				if (this.HasLayout) {
					var frame = this.CursorFrame;
					ArrangeChild(cursor, frame);
				}
			}
		}

		#region Some internal calculations (also affecting cursor layout)

		public string BeforeCursorString {
			get {
				int index = CursorIndex;
				string text = Text;
				// An index equal to the text length is allowed and takes the whole text; any index
				// outside 0 to the length throws.
				if (index < 0 || index > text.Length) {
					throw new BreakingException("Cursor index out of bounds " + index
						+ "text=\"" + text + "\"");
				}
				string before = text.Substring(0, index);
				return before;
			}
		}

		public AttributedString BeforeCursorAttributedString {
			get {
				string beforeText = this.BeforeCursorString;
				PCLFont font = this.Font;
				// The color has no effect here, because this string is only used to measure the
				// cursor advance.
				var textColor = Color.Black;
				AttributedString text = new AttributedString(beforeText, font, textColor);
				return text;
			}
		}

		/// <summary>
		///  Returns the width of all the text before the cursor, where
		/// (0,0) is the top left of the arranged rectangle
		/// </summary>
		float BeforeCursorTextWidth {
			get {
				AttributedString before = this.BeforeCursorAttributedString;
				TextSizing ts = Settings.TS;
				float width = ts.CursorAdvance(before);
				return width;
			}
		}

		float CursorXMax {
			get {
				float startX = this.TextXForCursorLocationCalculations;
				float widthBeforeCursorText = this.BeforeCursorTextWidth;
				float fudge = GetCursorFudge();
				// Cursor right edge: text start plus the advance of the text before the cursor
				// plus the fudge, for example 58 + 30 + 2 = 90.
				float xMax = startX + widthBeforeCursorText + fudge;
				return xMax;
			}
		}

		float CursorHeight {
			get {
				PCLFont font = this.Font;
				float fontSize = font.PointSize;
				// For a 20-point font, 20 × 1.15 = 23, which rounds to 23.
				float fudge = fontSize * 1.15f;
				float height = (int)(fudge + 0.5f);
				return height;
			}
		}

		float CursorY {
			get {
				float textY = this.TextY;
				float height = CursorHeight;
				// The cursor's top sits above the text Y by 84 percent of its height, truncated;
				// with a height of 23 that is 19.
				float goodFit = (int)(height * 0.84f);
				float y = textY - goodFit;//Conversion factor for top align
				return y;
			}
		}

		float CursorWidth {
			get {
				float cursorHeight = CursorHeight;
				// One tenth of the height, rounded: a height of 23 gives (int)2.8 = 2.
				float widthFudge = (int)(cursorHeight * 0.1f + 0.5f);
				return widthFudge;
			}
		}

		RectangleF CursorFrame {
			get {
				float xMax = this.CursorXMax;
				float y = this.CursorY;
				float height = this.CursorHeight;
				float width = this.CursorWidth;
				// The cursor ends at CursorXMax, so its left edge is xMax minus the whole-pixel
				// width, for example 90 − 2 = 88.
				float x = xMax - (int)width;
				var frame = new RectangleF(x, y, width, height);
				return frame;
			}
		}

		Color CursorColor {
			get {
				Color color = Color.FromArgb(66, 110, 242);
				return color;
			}
		}


		public void CreateCursor(CursorState state) {
			var color = this.CursorColor;
			CursorElement cursor = new CursorElement(color, state);
			Cursor = cursor;
		}

		float GetCursorFudge() {
			PCLFont font = this.Font;
			float fudge = OperatingSystem.CursorPositioningFudgeFactor(font);
			return fudge;
		}
		#endregion

		#region Layout
		public override SizeL DoUnadjustedMeasure(SizeF internalAvailable) {
			StatelessTextExpressionDrawer drawer = this.Drawer;
			TextExpressionUIState state = GetTextExpressionUIState();
			SizeL actualSize = drawer.DoUnadjustedMeasure(internalAvailable, state);
			return actualSize;
		}

		public override void UnadjustedArrangeChildren(SizeF assigned) {
			// The cursor is arranged only while editing; otherwise it keeps whatever layout it
			// had.
			bool editing = this.ExpressionUIState.GetEditing();
			if (editing) {
				RectangleF cursorFrame = this.CursorFrame;
				this.Cursor.Arrange(cursorFrame);
			}
			return;
		}
		#endregion


		#region Drawing Operations
		public PCLFont Font {
			get {
				TextExpressionUIState state = this.GetTextExpressionUIState();
				PCLFont font = state.Font;
				return font;
			}
		}

		float TextY {
			get {
				TextExpressionUIState state = this.GetTextExpressionUIState();
				VerticalAlignmentEnum alignment = state.VerticalAlignment;
				PCLFont font = this.Font;
				TextSizing ts = Settings.TS;
				float ascent = ts.Ascent(font);
				float descent = ts.Descent(font);
				float arrangedHeight = this.Arranged.Height;

				float multiplier = alignment.Multiplier();
				// Text Y is the ascent plus a share of the free vertical space set by the
				// alignment multiplier; ascent 12, descent 4, height 30 and a multiplier of 0.5
				// give 12 + 0.5 × 14 = 19.
				float y = ascent + multiplier * (arrangedHeight - ascent - descent);
				return y;
			}
		}

		// This assumes the text is only a single line!
		float TextXForCursorLocationCalculations {
			get {
				TextExpressionUIState state = this.GetTextExpressionUIState();
				HorizontalAlignmentEnum horizontalAlignment =
					state.HorizontalAlignment;
				float multiplier = horizontalAlignment.Multiplier();

				AttributedString text = this.AttributedText;
				float textWidth = Settings.TS.BoundingWidth(text);
				float viewWidth = this.InternalArrangedWidth();
				float cursorFudge = GetCursorFudge();
				// Free horizontal space left after the text and the fudge, scaled by the alignment
				// multiplier and truncated. A view width of 100.7, text width 40 and fudge 2 give
				// 58, so a multiplier of 1 starts the text at 58.
				float extra = (int)viewWidth - textWidth - cursorFudge;
				float x = multiplier * extra;
				x = (int)x;
				return x;
			}
		}
		#endregion

		public override SizeF DoMeasure(SizeF available) {
			return base.DoMeasure(available);
		}
	}
}
