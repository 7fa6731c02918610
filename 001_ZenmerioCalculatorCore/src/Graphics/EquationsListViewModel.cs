using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Sizes list rows so that about four equation rows fill the list's height.
	/// </summary>
	class EquationsListViewModel : ListViewModel
	{
		public EquationsListViewModel(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
			: base(parent, items, handler)
		{
		}
		public override SizeF DoArrange(SizeF assigned)
		{
			var heightWithPadding = assigned.Height;
			// On Apple platforms, when the app type could show ads, 2 points are taken off the
			// height before dividing. For example, 402 becomes 400, which gives a minimum row
			// height of 100.
			if (WJOperatingSystem.Current.IsApple() && AppType.Current.HasAds().CouldBeTrue())
			{
				heightWithPadding -= 2.0f;
			}
			MinimumRowHeight = (int)(heightWithPadding / 4.0f);
			return base.DoArrange(assigned);
		}
		public override float GetMinimumRowHeight(int iRow)
		{
			// Every row gets the same value, whatever iRow is. The measured height minus padding
			// is used while the arranged height is not positive, and the result is truncated to a
			// whole number.
			var heightWithPadding = (float)this.InternalArrangedHeight();
			if (heightWithPadding <= 0)
			{
				heightWithPadding = (float)(Measured.Height - GetPadding().LinearHeight());
			}
			return (int)(heightWithPadding / 4.0f);
		}
	}
}
