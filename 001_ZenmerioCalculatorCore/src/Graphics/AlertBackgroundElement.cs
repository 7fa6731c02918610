/*
 * Draws a plain white element that asks for no size of its own when measured, so it only covers
 * the frame its parent arranges it into.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class AlertBackgroundElement : Element
    {
        public AlertBackgroundElement() : base()
        {
            this.BackgroundColor = Color.White;
        }

        public override SizeF DoMeasure(SizeF available)
        {
            return new SizeF(0, 0);
        }
    }

}
