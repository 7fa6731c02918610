/*
 * Arranges a section of equation rows so that four rows fill the height it is given. On iOS, when
 * the app could show ads, the space is first reduced by two pixels. Row heights are truncated to
 * whole pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal class EquationsListViewSectionModel : ListViewSectionModel
	{
		public EquationsListViewSectionModel (IEnumerable<IListItem> items, IListSelectionHandler handler) : base (items, handler)
		{
		}


		public override SizeF DoArrange(SizeF assigned)
		{
			var viewZonePixels = assigned.Height;
			if (WJOperatingSystem.Current.IsIOS () && AppType.Current.HasAds ().CouldBeTrue()) {
#pragma warning disable 162
				//remove two more pixels otherwise populated
				viewZonePixels -= 2;
#pragma warning restore 162
			}

			// Four rows share the height, truncated to an integer. For example, 402 on iOS with
			// ads becomes 400, giving 100; without the adjustment, 402 / 4 = 100.5 truncates to
			// 100.
			this.MinimumRowHeight = (float)(int)(viewZonePixels / 4);
			var ret = base.DoArrange (assigned);
			return ret;
		}

		public override float GetMinimumRowHeight(int iRow)
		{
			var measured = (float)this.InternalArrangedHeight();
			// Before any arrange has stored a height, the fallback is the measured height minus
			// the vertical padding.
			if (measured <= 0) {
				measured = Measured.Height - this.GetPadding().LinearHeight();
			}
			// For example, a height of 250 gives 62.5, returned as 62 after the integer cast.
			var ret = measured / ((float)4);
			return (int)ret;
		}
	}

}
