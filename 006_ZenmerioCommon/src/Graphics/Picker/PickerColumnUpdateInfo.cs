/*
 * Carries the elements and selected index for one picker column update. UpdateType is both the
 * requested kind of update and, once the update has run, the kind actually performed.
 */
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Picker
{
	public class PickerColumnUpdateInfo
	{
		public PickerColumnUpdateInfo(List<IElement> elements, int selectedIndex)
		{
			Elements = elements;
			SelectedIndex = selectedIndex;
		}

		public List<IElement> Elements { get; set; }
		public int SelectedIndex { get; set; }
		public ListViewUpdateType UpdateType { get; set; }
	}
}
