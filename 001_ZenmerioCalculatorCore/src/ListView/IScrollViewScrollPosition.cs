using System.Drawing;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics.ListView
{
    public interface IScrollViewScrollPosition : IGenericScrollPosition
    {
        /// <summary>
        /// Rectangle that the scroll view showing model should bring into view.
        /// </summary>
        RectangleF GetScrollToRectForModel(IScrollElement model);
    }
}
