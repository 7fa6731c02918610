/*
 * Builds a modal alert from two layers. The content is centred at its measured size over a dimming
 * layer that, through the pair's default background frame, covers the whole assigned area.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class AlertElement : PairElement<AlertContentElement, DimmingElement>
    {
        public AlertElement(AttributedString title, params Tuple<AttributedString, Action>[] buttonTuples)
            : base(
            new AlertContentElement(title, buttonTuples),
            new DimmingElement())
        {
        }
        
        /// <summary>
        /// Centres the content at its measured size. For example, assigned 320×480 with content
        /// 200×100 gives x = 60 and y = 190. The offsets go negative when the content is larger
        /// than the assigned area.
        /// </summary>
        protected override RectangleF ForegroundFrame(SizeF assigned)
        {
            var foreground = Foreground;
            var foregroundMeasured = foreground.Measured;
            var assignedWidth = assigned.Width;
            var assignedHeight = assigned.Height;
            var foregroundWidth = foregroundMeasured.Width;
            var foregroundHeight = foregroundMeasured.Height;
            var x = ((assignedWidth - foregroundWidth) / 2).RoundToFloat();
            var y = ((assignedHeight - foregroundHeight) / 2).RoundToFloat();
            var rtn = new RectangleF(x, y, foregroundWidth, foregroundHeight);
            return rtn;
        }
    }

}
