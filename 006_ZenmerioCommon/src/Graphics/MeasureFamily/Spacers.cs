/*
 * Gap delegates that ignore the size, index and count. Constant(0) hands back the shared Zero
 * delegate, which is created on first access and reused afterwards.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public static class Spacers
    {
        public static Func<SizeF, int, int, float> Constant(float width)
        {
            // A zero width is routed to the shared delegate instead of creating a new closure.
            if (width == 0)
            {
                return Zero;
            }
            return (_1, i, _2) => width;
        }

        private static Func<SizeF, int, int, float> _Zero { get; set; }

        public static Func<SizeF, int, int, float> Zero
        {
            get
            {
                if (_Zero == null)
                {
                    _Zero = (_1, i, _2) => 0;
                }

                return _Zero;
            }
        }
    }
}
