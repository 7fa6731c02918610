using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Draws a base string with a smaller, raised exponent after it.
    /// </summary>
    public class PowerElement : BorderedElement
    {
        public const float ExponentYOffsetProportion = .6f;
        public const float ExponentFontSizeProportion = .7f;

        public PowerElement(AttributedString baseString, string exponentString)
        {
            Base = new TextElement(baseString);
            var attributedExponent = MakeAttributedExponent(baseString, exponentString);
            Exponent = new TextElement(attributedExponent);
        }

        public TextElement Base { get; set; }
        public TextElement Exponent { get; set; }

        public float ExponentToBaseFontSizeRatio {get;set;}

        public AttributedString MakeAttributedExponent(AttributedString aBase, string exponent)
        {
            var exp = new AttributedString(aBase);
            exp.Text = exponent;
            var scale = ExponentFontSizeProportion;
            // For a 20-point base, the exponent gets round(20 × 0.7) = 14 points.
            exp.Font.PointSize = (exp.Font.PointSize*scale).RoundToFloat(); //superscript slightly smaller
            return exp;
        }

        public float GetExponentYOffset()
        {
           var baseMeasured = Base.Measured;
            var baseHeight = baseMeasured.Height;
            var coeff = ExponentYOffsetProportion;
            // For a base 30 high, the exponent's bottom sits round(30 × 0.6) = 18 above it.
            var yOffset = baseHeight*coeff ;
            return yOffset.RoundToFloat();
        }

        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvaiable)
        {
           var baseElement = Base;
            var exponentElement = Exponent;
            var baseMeasured = baseElement.Measured;
            var exponentMeasured = exponentElement.Measured;
            var myWidth = baseMeasured.Width + exponentMeasured.Width;
            var eYOffset = GetExponentYOffset();
            // Height covers whichever is taller, the base or the raised exponent plus its offset.
            var myHeight = System.Math.Max((float)baseMeasured.Height, exponentMeasured.Height + eYOffset);
            var result = new SizeL(myWidth,myHeight);
            return result;
        }

        public RectangleF BaseFrame(SizeF mySize)
        {
            var baseMeasured = Base.Measured;
            var baseWidth = baseMeasured.Width;
            var baseHeight = baseMeasured.Height;
            var MyHeight = Measured.Height;
            // The base is aligned to the bottom so the exponent sits above it at the top.
            var baseY = MyHeight - baseHeight;
            var result = new RectangleF(
                0,
                baseY,
                baseWidth,
                baseHeight);
            return result;
        }

        public RectangleF ExponentFrame(SizeF mySize)
        {
            var baseFrame = BaseFrame(mySize);
            var baseFrameRight = baseFrame.Right;
            var exponentMeasured = Exponent.Measured;
            var exponentHeight = exponentMeasured.Height;
            var exponentWidth = exponentMeasured.Width;
            var result = new RectangleF(
                baseFrameRight,
               0f,
                exponentWidth,
                exponentHeight);
            return result;
        }

        protected override void ArrangeChildrenIfPossible()
        {
            base.ArrangeChildrenIfPossible();
            var mySize = Arranged.Size;
            var baseFrame = BaseFrame(mySize);
            var expFrame = ExponentFrame(mySize);
            var baseElement = Base;
            var expElement = Exponent;
            baseElement.Arrange(baseFrame);
            expElement.Arrange(expFrame);
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var b = Base;
            var e = Exponent;
            var result = new List<IElement>() { b, e };
            return result;
        }
    }
}
