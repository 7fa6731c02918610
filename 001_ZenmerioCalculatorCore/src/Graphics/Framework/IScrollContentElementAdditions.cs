/*
 * Extension helpers that update the parent size a scroll content element uses to decide whether it
 * scrolls. The width and height setters each replace one dimension, keep the other and always
 * write the property. The full-size setter writes only on a change and reports whether it did,
 * which ScrollElement<TContent>.DoMeasure uses to decide whether to lay the content out again.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public static class IScrollContentElementAdditions
    {
        #region public void SetParentWidthForIsScrolling(float width)
        public static void SetParentWidthForIsScrolling(this IScrollContentElement This, float width)
        {
            var oldSize = This.ParentSizeForIsScrolling;
            var height = oldSize.Height;
            var newSize = new SizeF(width, height);
            This.ParentSizeForIsScrolling = newSize;
        }
        #endregion public void SetParentWidthForIsScrolling(float width)

        #region public void SetParentHeightForIsScrolling(float height)
        public static void SetParentHeightForIsScrolling
        (
            this IScrollContentElement This, 
            float height
        )
        {
            var oldSize = This.ParentSizeForIsScrolling;
            var width = oldSize.Width;
            var newSize = new SizeF(width, height);
            This.ParentSizeForIsScrolling = newSize;
        }
        #endregion public void SetParentHeightForIsScrolling(float height)

        #region public bool SetParentSizeForIsScrolling(SizeF size)
        public static bool SetParentSizeForIsScrolling(this IScrollContentElement This, SizeF size)
        {
            // SizeF equality compares both dimensions with float equality, and NaN never equals
            // itself. A size holding NaN, such as the NaN start value of ScrollContentElement,
            // therefore always counts as changed and is written.
            if (This.ParentSizeForIsScrolling != size)
            {
                This.ParentSizeForIsScrolling = size;
                return true;
            }
            return false;
        }
        #endregion public bool SetParentSizeForIsScrolling(SizeF size)
    }
}
