/*
 * A measuring button used in graph drawing whose Draw does nothing. Its text, bitmap, press action
 * and foreground image go to MeasuringButtonElement unchanged.
 */
using System;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public class OptionsButtonElement : MeasuringButtonElement
    {

        public OptionsButtonElement(AttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null)
            : base(attributedText, bitmapPath, pressAction, foregroundImagePath)
        {

        }

        public override void Draw(GraphicsContext g)
        {
        }
    }

}
