/*
 * Lays out a base text with an exponent text, whose attributed string is derived from the base's
 * through MakeAttributedExponent.
 */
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
    internal partial class PowerElement
    {
        public const float ExponentYOffsetProportion = .6f;
        public const float ExponentFontSizeProportion = .7f;

        /// <summary>
        /// Null is passed as the parent to the base, while both text children take this element as
        /// their parent.
        /// </summary>
        public PowerElement(AttributedString baseString, string exponentString) : base(null)
        {
            Base = new TextElement(this, baseString);
            var attributedExponent = MakeAttributedExponent(baseString, exponentString);
            Exponent = new TextElement(this, attributedExponent);
        }

        public TextElement Base { get; set; }
        public TextElement Exponent { get; set; }

        /// <summary>
        /// The constructor does not set this, so it holds 0 until assigned.
        /// </summary>
        public float ExponentToBaseFontSizeRatio {get;set;}
    }
}
