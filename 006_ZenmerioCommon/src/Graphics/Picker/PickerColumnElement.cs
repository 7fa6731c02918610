/*
 * A list-view column for a picker. It keeps its selection handler alive through a property, points
 * that handler at the picker, and suggests scrolling the selected row to the centre when created,
 * refilled or resumed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Picker
{
	public class PickerColumnElement : ListView.ListViewModel, IPickerColumnElement
	{
		public PickerColumnElement(IElement parent, IEnumerable<IElement> elements, PickerForwardingListSelectionHandler handler) : 
			base(parent, elements, handler)
		{
			this.SetBackgroundColor(Color.White);
			HandlerStrongReference = handler;
		}

		public PickerForwardingListSelectionHandler HandlerStrongReference { get; set; }

		public void SuggestScrollSelectionToCenter()
		{
			// An index of -1 means nothing is selected, and in that case no scroll is suggested.
			int index = GetIndexOfSelectedItem();
			if(index != -1)
			{
				var model = new ListView.ListViewScrollModel(
					new ListView.ListViewScrollPosition(index, 0.5f, 0.5f, default(PointF)), false);
				SuggestedScroll = model;
			}
		}

		public override void Resume()
		{
			base.Resume();
			SuggestScrollSelectionToCenter();
		}
		public override void Arrange(RectangleF assigned)
		{
			base.Arrange(assigned);
		}

		public void SetPicker(IPickerElement picker)
		{
			// The handler keeps the picker through a weak reference, so the column does not keep
			// the picker alive.
			HandlerStrongReference.PickerReference = new WeakReference<IPickerElement>(picker);
		}
	}
}
