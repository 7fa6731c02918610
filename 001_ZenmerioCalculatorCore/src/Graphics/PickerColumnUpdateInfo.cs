/*
 * Carries the update for one picker column: its new elements, the selected row, the kind of update
 * and the column index. It is a struct, so each method receives its own copy.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;


namespace Zenmerio.Calculator.Core.Graphics
{
    public struct PickerColumnUpdateInfo
    {
        public List<IElement> Elements { get; set; }
        public int SelectedIndex { get; set; }
        public ListView.ListViewUpdateType UpdateType { get; set; }
        public int Column { get; set; }
    }
}
