using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
    /// <summary>
    /// A context that handles long touches and touch movement for a magnifying glass.</summary>
    public interface IMagnifyingGlassContext
    {
        /// <summary>
        /// The return value tells whether the long touch was handled by the magnifying glass.
        /// </summary>
        bool HandleLongTouchEvent(IElement element, GestureRecognizer recognizer);

        /// <summary>
        /// Takes every current touch location, so callers must pass all touches, not only those
        /// that moved.
        /// </summary>
        void HandleTouchesMovedInMagnifyingGlassOwner(IEnumerable<PointF> locations);
    }
}
