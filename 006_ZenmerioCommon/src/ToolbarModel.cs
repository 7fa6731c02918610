/*
 * Holds the toolbar items and title bar info for a bar, along with whether the title is editable.
 * Its top and bottom colours default to transparent.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	public class ToolbarModel: IBarModel
	{
		public bool EditableTitle { get; set; }
		#region IBarModel implementation

		public List<IToolbarItem> Items { get; set; }
		public TitleBarInfo _TitleBarInfo { get; set; }
		public ToolbarModel(List<IToolbarItem> items, TitleBarInfo info)
		{
			// The list is stored as given, so later changes the caller makes to it show up here.
			Items = items;
			_TitleBarInfo = info;
		}

		#endregion
		public Color TopColor { get; set; } = Color.Transparent;

		public Color BottomColor { get; set; } = Color.Transparent;
	}
}
