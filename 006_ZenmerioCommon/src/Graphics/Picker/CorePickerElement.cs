/*
 * Builds a picker out of a dark background, a foreground that lays out the picker's columns side
 * by side, and two image overlays pinned to the top and bottom edges. Columns learn about the
 * picker through RegisterSelfWithColumns. Their list selection handlers then call
 * PickerItemSelected, which forwards a change to the selection handler only when the row differs
 * from the current selection. UpdateColumn lets the foreground refresh one column, and it
 * invalidates that column according to the UpdateType the refresh wrote back into the update info.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics.Picker
{ 
	public class CorePickerElement : ForegroundAndBackgroundElement<PickerForegroundElement, IElement>, IPickerElement
	{
		public const string TopOverlayPath = "UnitConverter.Other.pickerOverlayTop";
		public const string BottomOverlayPath = "UnitConverter.Other.pickerOverlayBottom";

		public IElement TopOverlay { get; set; }
		public IElement BottomOverlay { get; set; }

		public override ElementType GetElementType()
		{
			return ElementType.Picker;
		}

		public void CreateTopOverlay()
		{
			string imagePath = TopOverlayPath;
			ImageElement element = ImageElements.FromPath(this, imagePath);
			// Both overlays are sized by keeping the image's aspect ratio and width.
			element.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndWidth;
			this.TopOverlay = element;
		}

		public void CreateBottomOverlay()
		{
			string imagePath = BottomOverlayPath;
			ImageElement element = ImageElements.FromPath(this, imagePath);
			element.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndWidth;
			BottomOverlay = element;
		}

		public void CreateOverlays()
		{
			CreateTopOverlay();
			CreateBottomOverlay();
		}

        public CorePickerElement(IElement parent,
                                 IPickerSelectionHandler selectionHandler,
                                 Func<int, float, float> columnWidthGetter,
                                 params IPickerColumnElement[] columns) : 
			base(parent, Funcs.Default<IElement, PickerForegroundElement>(), Funcs.Default<IElement, IElement>())
		{

			// The parts are built in this order because RegisterSelfWithColumns reads the columns
			// from Foreground, so Foreground must be set first.
			var background = new Element(this);
			background.SetBackgroundColor(Color.FromArgb(255, 38, 44, 70)); 
			this.Background = background;

			var foreground = new PickerForegroundElement(this, columns);
			// The gap between columns is 0.04 inches converted to pixels on the main screen and
			// truncated to an int.
			foreground.InternalMargin = (int)ScreenAdditions.ScreenInches(Screen.MainScreen, 0.04f);
			this.Foreground = foreground;

			CreateOverlays();
			// The selection handler is held through a weak reference, so the picker does not keep
			// it alive.
			SelectionHandlerReference = new WeakReference<IPickerSelectionHandler>(selectionHandler);

			this.RegisterSelfWithColumns();
		}

		public WeakReference<IPickerSelectionHandler> SelectionHandlerReference { get; set; }
		public IPickerSelectionHandler SelectionHandler
		{
			get { return SelectionHandlerReference.TryGetTarget(); }
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			// The overlays are listed after the background and foreground children.
			var result = base.DoGetDefaultChildren().ToList();
			result.Add(TopOverlay);
			result.Add(BottomOverlay);
			return result;
		}

		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			base.UnadjustedArrangeChildren(assigned);
			{
				IElement element = TopOverlay;
				SizeF measured = TopOverlay.Measured;
				// The top overlay is placed at the origin at its measured size.
				element.Arrange(measured.ToRectangleF());
			}
			{
				IElement element = BottomOverlay;
				SizeF measured = BottomOverlay.Measured;
				float width = measured.Width;
				float height = measured.Height;
				// The bottom overlay is aligned to the bottom edge; with an assigned height of 300
				// and an overlay height of 40, it sits at y 260.
				float top = assigned.Height-height;
				var rect = new RectangleF(0, top, width, height);
				element.Arrange(rect);
			}
        }

        internal WeakReference<Contexts.IScreenContext> ContextReference { get; set; }
        internal Contexts.IScreenContext Context
        {
            get
            {
                Contexts.IScreenContext result;
                ContextReference.TryGetTarget(out result);
                return result;
            }
        }

		public int IndexOfSelectedItem(int iColumn)
		{
			return this.GetColumns()[iColumn].GetIndexOfSelectedItem();
		}

		public void PickerItemSelected(int column, int row)
		{
			int currentRowSelection = IndexOfSelectedItem(column);
			// Choosing the row that is already selected is ignored. The handler call is also
			// skipped when SelectionHandler yields null.
			bool itemIsNew = row != currentRowSelection;
			if(itemIsNew)
			{
				SelectionHandler?.PickerItemSelected(column, row);
			}
		}

		public List<IPickerColumnElement> GetColumns()
		{
			return Foreground.Columns;
		}

		public void UpdateColumn(int iColumn, PickerColumnUpdateInfo replacementColumn, bool invalidate)
		{
			PickerForegroundElement foreground = Foreground;
			// The foreground update sets replacementColumn.UpdateType, and the switch below reads
			// it. All redraws the column's whole tree, Selection invalidates only the list
			// selection, and any other type invalidates nothing.
			foreground.UpdateColumn(iColumn, replacementColumn);
			if(invalidate)
			{
				IPickerColumnElement column = foreground.Columns[iColumn];
		        switch(replacementColumn.UpdateType)
		        {
		            case ListView.ListViewUpdateType.All:
						if( invalidate )
						{
							column.InvalidateTree(ElementChildTypes.All, InvalidationType.FrameBackgroundDrawScrollListCells);
						}
						break;
		            case ListView.ListViewUpdateType.Selection:
						if(invalidate)
						{
							column.InvalidateAllTree(InvalidationType.ListSelection);
						}
						break;
		            default:
		                break;
		        }
		    }
		}
	}
}
