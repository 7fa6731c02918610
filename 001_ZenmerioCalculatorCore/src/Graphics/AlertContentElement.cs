/*
 * Pairs the alert's title-and-buttons foreground with a white background and reports the
 * foreground's measured size as the pair's size. Both children are measured, but only the
 * foreground's size is returned. The background still fills the whole frame through the pair's
 * default arrangement.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class AlertContentElement : PairElement<AlertForegroundElement, IElement>
    {
        public AlertContentElement(AttributedString title, params Tuple<AttributedString, Action>[] buttonTuples)
            : base(
            new AlertForegroundElement(title, buttonTuples),
            new AlertBackgroundElement())
        {
        }

        public override SizeL DoUnadjustedMeasure(SizeF available)
        {
            Foreground.Measure(available);
            Background.Measure(available);
            var foregroundMeasured = Foreground.Measured;
            var backgroundMeasured = Background.Measured;
            var measured = foregroundMeasured.ToSizeL();
            return measured;
        }
    }

}
