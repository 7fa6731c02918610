/*
 * Holds a picker's columns as its children and lays them out left to right. Each column gets a
 * share of the width after the fixed InternalMargin gaps between neighbours are taken out. Column
 * updates go through PickerColumnElements, and the column at the same index is offered for
 * recycling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics.Picker
{
	public class PickerForegroundElement : Element
	{
		public List<IPickerColumnElement> Columns { get; set; }

		public int InternalMargin { get; set; }

		public void SetColumn(IPickerColumnElement column, int index)
		{
			Columns[index] = column;
		}

		public CorePickerElement Picker { get; set; }

        /// <summary>
        /// The columns are reparented to this element so they arrange as its children.
        /// </summary>
        public PickerForegroundElement(CorePickerElement picker, params IPickerColumnElement[] columnsArray) : base(picker)
		{
			Picker = picker;
			List<IPickerColumnElement> columns = columnsArray.ToList();
			Columns = columns;

			foreach(IPickerColumnElement column in columns)
			{
				column.SetParent(this);
			}
		} 

		public void UpdateColumns(List<PickerColumnUpdateInfo> columns)
		{
			int n = columns.Count;

			// The loop stops at the shorter of the two lists, so extra update entries or extra
			// columns are left alone.
			int i = 0;
			foreach(IPickerColumnElement column in Columns)
			{
				if(i >= n)
				{
					break;
				}
				UpdateColumn(i, columns[i]);
				i++;
			}
		}

		public void UpdateColumn(int iColumn, PickerColumnUpdateInfo info)
		{
			IPickerColumnElement recycleMe = Columns[iColumn];
			// The current column is always offered for recycling, and the returned element is not
			// stored.
			PickerColumnElements.CreateOrUpdate(info, iColumn, Picker, recycleMe);
		}
        
        protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			return new List<IElement>(Columns);
		}

		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			int internalMargin = InternalMargin;
			float width = assigned.Width;
			float height = assigned.Height;

			IEnumerable<IElement> children = GetDefaultChildren();

			int nChildren = children.Count();
			// With a width of 310, 3 columns and a margin of 5, the gaps take 10 pixels, so 300
			// whole pixels are split among the columns by SplitProportionally.
			float internalMarginWidth = internalMargin*(nChildren-1);
			float widthToAllocate = width-internalMarginWidth;
			int widthToAllocateInt = (int)Math.Floor(widthToAllocate);
			// When no positive width remains, nothing is arranged.
			if(widthToAllocateInt > 0)
			{
				List<int> columnWidths = IntAdditions.SplitProportionally(widthToAllocateInt, nChildren);
				float x = 0;
				int i = 0;
				foreach(IElement child in children)
				{
					float columnWidth = columnWidths[i];
					var rect = new RectangleF(x, 0, columnWidth, height);
					child.Arrange(rect);
					// The next column starts after this column's width plus one margin.
					x += columnWidth + internalMargin;
					i++;
				}
			}
        }
	}
}
