using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// Platform-native view that mirrors one framework element, which GetModel returns.
    /// </summary>
    public interface INativeElement : INativeInvalidate
    {
        IEnumerable<INativeElement> GetNativeElementChildren();

        IElement GetModel();

        /// <summary>
        /// Forgets the model, which no longer knows this view.
        /// </summary>
        void ClearModel();

        void UpdateVisibilityFromModel();

        /// <summary>
        /// Pulls the current layout from the model into the native view.
        /// </summary>
        void UpdateLayoutFromModel();
    }
}
