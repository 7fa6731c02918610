/*
 * Ask measures the node at the given size and returns its Measured size, ignoring the remaining
 * arguments.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public static class Sizers
    {
        public static Func<SizeF, ILayoutNode, int, int, SizeF> Ask = (s, e, i, _) =>
        {
            e.Measure(s);
            return e.Measured;
        };
    }
 }
