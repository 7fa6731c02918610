/*
 * Carries the elements of one picker column, the index of the selected element and the kind of
 * list update. UpdateType is not set by the constructor and keeps its default until assigned.
 */
using Zenmerio.Calculator.Core.ListView;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics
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
