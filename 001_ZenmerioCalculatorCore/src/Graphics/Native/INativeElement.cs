using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
    /// <summary>
    /// Platform-native view that mirrors one framework element, which GetModel returns.
    /// </summary>
    public interface INativeElement
    {
        ICollection<INativeElement> GetNativeElementChildren();

        IElement GetModel();

        void Invalidate();

        void UpdateVisibilityFromModel();

        /// <summary>
        /// Pulls the current layout from the model into the native view.
        /// </summary>
        void UpdateLayoutFromModel();

        void DidCreate();

        void DebugLog(params int[] delays);
    }
}
