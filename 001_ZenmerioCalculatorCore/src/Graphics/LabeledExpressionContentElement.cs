/*
 * Lays out one horizontal row made of a prefix label, a text expression and a suffix label inside
 * a scroll content element. The constructor builds all three children from one text UI state.
 * Updates go only to the middle expression, while PrepareUpdateAll also sets the label texts.
 * Measuring adds the three widths and takes the tallest height, then tells the expression how much
 * width it really has without the labels. Arranging gives all three children one shared height and
 * places them side by side in the order GetDefaultChildren returns.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;

using Zenmerio.Common;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics {
	public class LabeledExpressionContentElement : ScrollContentElement,
			IExpressionElement {

		#region Init

		public LabeledExpressionContentElement(
				ScrollDirection direction, TextExpressionUIState state, ICurrentExpressionContext context,
				bool contentShouldMoveCursorWhenTouched)
			: base(direction) {
			CreateChildren(state, context, contentShouldMoveCursorWhenTouched);
		}
		public TextElement PrefixElement { get; set; }
		public TextExpressionContentElement ExpressionElement { get; set; }
		public TextElement SuffixElement { get; set; }

		#endregion

		/// <summary>
		/// Converts the expression's cursor frame into this element's coordinates by adding the
		/// expression's arranged origin; for example, a cursor at x 12 in an expression arranged at
		/// x 30 ends up at x 42. A null frame passes through unchanged, and without expression
		/// layout the result is the null rectangle.
		/// </summary>
		public RectangleF GetCursorFrame() {
			IExpressionElement expression = this.ExpressionElement;
			RectangleF cursorFrame = expression.GetCursorFrame();
			if (!cursorFrame.IsNullRectangle()) {

				if (expression.HasLayout) {
					RectangleF arranged = expression.Arranged;
					PointF location = arranged.Location;
					cursorFrame = cursorFrame.Plus(location);
				} else {
					cursorFrame = RectangleFAdditions.NullRect;
				}
			}
			return cursorFrame;
		}

		public void PrepareNotifyCursorChanges() {
			IExpressionElement expression = this.ExpressionElement;
			expression.PrepareNotifyCursorChanges();
		}

		#region Create Children
		/// <summary>
		/// Right aligned so it sits against the expression, and it uses the state's vertical
		/// alignment; a missing text color becomes transparent. Its text stays empty until
		/// PrepareUpdateAll supplies one.
		/// </summary>
		public void CreatePrefixElement(TextExpressionUIState state) {
			var color = state.TextColor;
			PCLFont font = state.Font;
			TextElement prefix = new TextElement(string.Empty, font,
				color != null ? color.Value : Color.Transparent);
			prefix.HorizontalAlignment = HorizontalAlignmentEnum.Right;
			prefix.VerticalAlignment = state.VerticalAlignment;
			this.PrefixElement = prefix;
		}

		public void CreateExpressionElement(
				TextExpressionUIState state, ICurrentExpressionContext context,
				bool moveCursorWhenTouched) {
			var expression = new TextExpressionContentElement(state, context, ScrollDirection.None,
				moveCursorWhenTouched);
			this.ExpressionElement = expression;
		}

		/// <summary>
		/// Left aligned so it sits against the expression's right edge; unlike the prefix, it does
		/// not take the state's vertical alignment.
		/// </summary>
		public void CreateSuffixElement(TextExpressionUIState state) {
			PCLFont font = state.Font;
			var color = state.TextColor;
			TextElement suffix = new TextElement(string.Empty, font, color.HasValue ? color.Value : Color.Transparent);
			suffix.HorizontalAlignment = HorizontalAlignmentEnum.Left;
			this.SuffixElement = suffix;
		}

		public void CreateChildren(TextExpressionUIState state,
				ICurrentExpressionContext context, bool contentShouldMoveCursorWhenTouched) {
			CreatePrefixElement(state);
			// The expression is created with ScrollDirection.None, so it does not scroll by
			// itself.
			CreateExpressionElement(state, context, contentShouldMoveCursorWhenTouched);
			CreateSuffixElement(state);
		}
		#endregion

		#region Children
		public override IEnumerable<IElement> GetDefaultChildren() {
			IElement prefix = this.PrefixElement;
			IElement expression = this.ExpressionElement;
			IElement suffix = this.SuffixElement;

			// This order is the left-to-right order that UnadjustedArrangeChildren uses.
			var children = new List<IElement>() { prefix, expression, suffix };
			return children;
		}
		#endregion

		#region Update
		public bool CanUpdate(AbstractExpressionUIState state) {
			IExpressionElement expression = this.ExpressionElement;
			bool canUpdate = expression.CanUpdate(state);
			return canUpdate;
		}

		/// <summary>
		/// Only the expression is updated, and the labels keep their text; descendant layouts are
		/// refreshed afterwards.
		/// </summary>
		public void PrepareUpdate(TextExpressionUIState state, InvalidationType invalidate) {
			TextExpressionContentElement expression = this.ExpressionElement;
			InvalidationType contentInvalidate =
				invalidate.InvalidationTypeForChildren;

			expression.PrepareUpdate(state, contentInvalidate);
			this.UpdateDescendantLayouts(ElementChildTypes.All, true);
		}

		public void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate) {
			// States that are not text states are ignored, with no error.
			var myState = state as TextExpressionUIState;
			if (myState == null) {
				return;
			}
			this.PrepareUpdate(myState, invalidate);
		}

		// I realize we're not adding anything from the expression (its handled elsewhere),but
		// this allows some other guy to say "the expression updated, do the labels?" too.
		public void PrepareUpdateAll(string prefix, TextExpressionUIState state, string suffix,
				InvalidationType invalidate) {
			// A null prefix or suffix leaves that label's text and color as they were, while an
			// empty string clears the text.
			if (prefix != null) {
				PrefixElement.Text = prefix;
				PrefixElement.TextColor = state.TextColor;
			}
			if (suffix != null) {
				SuffixElement.Text = suffix;
				SuffixElement.TextColor = state.TextColor;
			}
			PrepareUpdate(state, invalidate);
		}
		#endregion

		#region Layout
		public override SizeL DoUnadjustedMeasure(SizeF internalAvailable) {
			MeasureChildren(internalAvailable);

			// This will update the desired size...
			TextElement prefix = this.PrefixElement;
			var prefixSize = prefix.Measured;
			float prefixWidth = prefixSize.Width;

			TextElement suffix = this.SuffixElement;
			var suffixSize = suffix.Measured;
			float suffixWidth = suffixSize.Width;

			TextExpressionContentElement expression = this.ExpressionElement;
			var expressionSize = expression.Measured;
			float expressionWidth = expressionSize.Width;

			// For example, labels 20 and 10 wide around an expression 100 wide give 130, and
			// heights 18, 24 and 18 give 24.
			float width = prefixWidth + expressionWidth + suffixWidth;

			float prefixHeight = prefixSize.Height;
			float expressionHeight = expressionSize.Height;
			float suffixHeight = suffixSize.Height;
			float height = (new[] { prefixHeight, expressionHeight, suffixHeight }).Max();
			var size = new SizeL(width, height);
			this.UpdateExpressionParentScrollingWidth(size.ToSizeF(), prefixWidth + suffixWidth);
			return size;
		}

		/// <summary>
		/// Passes on the size the expression actually gets after the labels: a 130-wide row with 30
		/// of label width hands the expression 100 by the row height as ParentSizeForIsScrolling.
		/// </summary>
		public void UpdateExpressionParentScrollingWidth(SizeF mySize, float prefixPlusSuffixWidth) {
			float width = mySize.Width;
			// These are the actual unsalient width, but we want to include them
			// (should have a positive effect on scrolling decisions)
			float width2 = width - prefixPlusSuffixWidth;
			TextExpressionContentElement expression = this.ExpressionElement;
			var parentContentSize = new SizeF(width2, mySize.Height);
			expression.ParentSizeForIsScrolling = parentContentSize;
		}

		public override void UnadjustedArrangeChildren(SizeF assigned) {
			float height = assigned.Height;
			IElement prefix = this.PrefixElement;
			IElement expression = this.ExpressionElement;
			IElement suffix = this.SuffixElement;

			float prefixWidth = prefix.Measured.Width;
			float expressionWidth = expression.Measured.Width;
			float suffixWidth = suffix.Measured.Width;

			var order = this.GetDefaultChildren().ToList();
			// Force them all to use the same height...
			foreach (var child in order) {
				// Giving every child the assigned height as its minimum keeps the labels and the
				// expression on one common row height.
				child.MinHeight = assigned.Height;
			}

			// Measured widths are truncated to whole pixels, so 20.7 becomes 20.
			this.ArrangeChildrenInRowPixels(order, (int)prefixWidth, (int)expressionWidth, (int)suffixWidth);
			return;
		}
	}
	#endregion
}
