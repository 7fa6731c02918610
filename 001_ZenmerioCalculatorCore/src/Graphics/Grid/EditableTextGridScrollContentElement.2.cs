using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.SystemKeyboard;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.Grid
{
	/// <summary>
	/// Scrollable grid of text cells where at most one cell at a time is overlaid by a live
	/// expression editor, kept in ActiveElement and positioned by ActiveCell.
	/// </summary>
	public class EditableTextGridScrollContentElement :
		ScrollContentElement
	{
		public EditableTextGridScrollContentElement(List<List<String>> textColumns,
			ITappableGrid context, IHandleSystemKeypress systemKeypressContext) :
			base(ScrollDirection.Both)
		{
			CreateContentElement(textColumns, context);
			// Held weakly so this element does not keep the keypress handler alive; TryGetContext
			// can return null once it is collected.
			this.ContextReference = new WeakReference<IHandleSystemKeypress>(systemKeypressContext);
		}
		public ColumnMajorTextGridElement ContentElement { get; set; }
		ExpressionElement<TextExpressionContentElement> ActiveElement { get; set; }
		WeakReference<IHandleSystemKeypress> ContextReference { get; set; }
		IHandleSystemKeypress TryGetContext()
		{
			var contextRef = this.ContextReference;
			var context = contextRef.TryGetTarget();
			return context;
		}
		Point? ActiveCell  { get; set; }
		public ExpressionStyleSheet GetStyleSheet(Boolean topRow)
		{
			if (topRow)
			{
				return StyleSheets.DatasetTopRow;
			}
			else
			{
				return StyleSheets.DatasetNotTopRow;
			}
		}
		void CreateContentElement(List<List<String>> textColumns, ITappableGrid context)
		{
			var content = new ColumnMajorTextGridElement(textColumns, context);
			var style = TextGridElementStyle.Stats;
			TextGridElementSetup.SetupTextGridElement(content, style);
			ContentElement = content;
		}
		public void UpdateAllContent(List<List<String>> textColumns, InvalidationType invalidateIfChanged)
		{
			var content = ContentElement;
			content.UpdateAllData(textColumns, invalidateIfChanged);
		}
		/// <summary>
		/// Only hides the system keyboard when an editor is actually present, so a null
		/// ActiveElement never triggers a hide.
		/// </summary>
		public void RemoveActiveElement(Boolean hideKeyboard)
		{
			var element = ActiveElement;
			if (hideKeyboard && element != null)
			{
				SystemKeyboardNotifier.HideSystemKeyboard(true);
			}
			this.RemoveNativeChild(element, false,
				NativeElementUnregistrationHandling.Recursive);
			ActiveElement = null;
		}
		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var content = ContentElement;
			var active = ActiveElement;
			var elements = new List<IElement> { content };
			if (active != null)
			{
				elements.Add(active);
			}
			return elements;
		}
		/// <summary>
		/// Sizes the editor to exactly the frame of its cell; does nothing unless both a cell and
		/// an editor are set.
		/// </summary>
		public void MeasureActiveCell()
		{
			var content = ContentElement;
			var active = ActiveCell;
			var element = ActiveElement;
			if (active != null && element != null)
			{
				var loc = active.Value;
				var frame = content.FrameForCell(loc);
				element.Measure(frame.Size);
			}
		}
		public override void MeasureChildren(SizeF internalAvailable)
		{
			base.MeasureChildren(internalAvailable);
			// Runs after the base pass so the grid is measured before FrameForCell is asked for a
			// cell frame.
			MeasureActiveCell();
		}
		public void ArrangeActiveCell()
		{
			var content = ContentElement;
			var element = ActiveElement;
			if (element != null)
			{
				var active = ActiveCell;
				if (active != null)
				{
					var loc = active.Value;
					var frame = content.FrameForCell(loc);
					element.Arrange(frame);
				}
			}
		}
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var content = ContentElement;
			RectangleF internalRectangle = internalSize.ToRectangleF();
			content.Arrange(internalRectangle);
			// The grid must be arranged first, because the editor's frame is taken from the grid's
			// cell layout.
			ArrangeActiveCell();
		}
		/// <summary>
		/// This element's size is the grid's measured size; the editor overlay does not add to it.
		/// </summary>
		public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			IElement content = ContentElement;
			SizeF measured = content.Measured;
			SizeL measuredL = measured.ToSizeL();
			return measuredL;
		}
		public void UpdateText(Point columnAndRow, Contexts.TextExpressionUIState state)
		{
			var row = columnAndRow.GetRow();
			var rowIsTop = row == 0;
			var styleSheet = GetStyleSheet(rowIsTop);
			styleSheet.Apply(state);
			var activeCell = ActiveCell;
			var text = state.GetDisplayText();

			var placeholderContent = ContentElement;
			// The grid cell under the editor is updated too, so it shows the same text when the
			// editor is removed.
			placeholderContent.UpdateDatum(columnAndRow, text);

			// A new editor is built only when the active cell changes; otherwise the existing one
			// is updated in place.
			var differentCell = !activeCell.HasValue ||
				activeCell.Value != columnAndRow;
			if (differentCell)
			{
				// Only top-row cells use the system keyboard, so moving to any other row hides it.
				if (!rowIsTop)
				{
					SystemKeyboardNotifier.HideSystemKeyboard(true);
				}
				// Each element's editor is replaced here, so only one editor exists at a time.
				RemoveActiveElement(!rowIsTop);
				var content = 
					new TextExpressionContentElement(state);
				var element = new ExpressionElement<TextExpressionContentElement>(content);
				ActiveElement = element;
				content.BackgroundColor = System.Drawing.Color.White;
				// Top-row editors get the keypress context, which may be null if it has been
				// collected; other rows get null so they never request the system keyboard.
				if (rowIsTop)
				{
					var context = TryGetContext();
					content.SetWantsSystemKeyboard(context);
				}
				else
				{
					content.SetWantsSystemKeyboard(null);
				}
				// ActiveCell must be set before measuring and arranging, since both read it to
				// find the cell frame.
				ActiveCell = columnAndRow;
				MeasureActiveCell();
				ArrangeActiveCell();
				this.AddNativeChild(element);
				placeholderContent.Invalidate();
			}
			else
			{
				var element = ActiveElement;
				var display = InvalidationTypes.Now;
				element.Update(state, display);
			}
			this.DebugLog(1);
		}
	}
}
