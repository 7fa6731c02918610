/*
 * Adds a Measure overload that takes width and height as separate floats and packs them into a
 * SizeF for the layout's own Measure.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public static class ILayoutAdditions
    {
        public static void Measure(this ILayout layout, float width, float height)
        {
            var sizeF = new SizeF(width, height);
            layout.Measure(sizeF);
        }
    }
}
