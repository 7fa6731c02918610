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
    }
}
