using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics.Native
{
    public interface IScrollableNativeElement : INativeElement
    {
        /// <summary>
        /// Called when the model asks the native view to scroll.
        /// </summary>
        void ModelRequestsScroll();

        /// <summary>
        /// The room the view's scrollers take along its edges; with includingInvisibleScrollers
        /// also the room of scrollers not shown now.
        /// </summary>
        ThicknessF GetScrollerPadding(bool includingInvisibleScrollers = false);
    }
}
