/*
 * A list section model that sizes rows to a quarter of the available height, so about four rows
 * fill the view; the title bar info passed to the constructor is not used.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.DataLayer;
using Zenmerio.Common.Graphics.ListView;


namespace Zenmerio.Calculator.Core.ListView
{
    public class EquationsListViewSectionModel : ListViewSectionModel
    {
        public EquationsListViewSectionModel(IEnumerable<IListItem> items, TitleBarInfo info, IListSelectionHandler handler)
            : base(items, handler)
        {

        }
        /// <summary>
        /// Sets the minimum row height before the base arrange runs: an assigned height of 600
        /// gives 150, and 601 gives 150.25, truncated to 150.
        /// </summary>
        public override SizeF DoArrange(SizeF assigned)
        {
            var assignedHeight = assigned.Height;
            var targetHeight = assignedHeight / 4;
            var newMinimum = (int) targetHeight;
            MinimumRowHeight = newMinimum;
            return base.DoArrange(assigned);
        }
        /// <summary>
        /// Computes from SizeForChildren rather than the stored MinimumRowHeight, truncates the
        /// quarter to a whole number and gives the same value for every row.
        /// </summary>
        public override float GetMinimumRowHeight(int iRow)
        {
            var size = this.SizeForChildren;
            float screenHeight = size.Height;
            float answer;
            answer = screenHeight / 4f;
            return (int)answer;
        }
    }
}
