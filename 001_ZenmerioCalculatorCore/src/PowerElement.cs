/*
 * Shows a base text with a smaller exponent text raised to its upper right. The constructor builds
 * both TextElement children. The exponent string starts from the base string with its text
 * replaced and its font scaled by ExponentFontSizeProportion. The measured width is the sum of the
 * children's widths. The height is the larger of the base height and the exponent height plus a
 * raise proportional to the base height. When arranged, the base is bottom-aligned at the left and
 * the exponent sits at the top, right of the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics;
using static Zenmerio.Common.FloatAdditions;
using System.Drawing;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core
{
	internal partial class PowerElement : BorderedElement
	{
		public AttributedString MakeAttributedExponent(AttributedString aBase, string exponent)
		{
			// Starts from the base string, then only the text and the font getter are replaced.
			var retVal = new AttributedString(aBase);
			retVal.Text = exponent;
			var proportion = ExponentFontSizeProportion;
			// The font is computed on each call from the base's current font, so the exponent
			// follows later base font changes; the proportion value is captured once.
			retVal.FontGetter = () => { return aBase.FontGetter().Times(proportion); };
			return retVal;
		}

		/// <summary>
		/// The exponent element does not lie on the same baseline as the base.  Instead, it is positioned slightly higher
		/// </summary>
		/// <returns>The exponent y offset.</returns>
		public float GetExponentYOffset()
		{
			var baseHeight = Base.Measured.Height;
			var proportion = ExponentYOffsetProportion;
			// For example, a base height of 40 and a proportion of 0.3 give a rounded offset of
			// 12.
			var retVal = (baseHeight * proportion).RoundToFloat();
			return retVal;
		}

		public PowerElement(IElement parent, AttributedString baseString, string exponentString) : base(parent)
		{
			Base = new TextElement(this, baseString);
			var attributedExponentString = MakeAttributedExponent(baseString, exponentString);
			Exponent = new TextElement(this, attributedExponentString);
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvaiable)
		{
			var baseElement = Base;
			var exponentElement = Exponent;
			var baseMeasured = baseElement.Measured;
			var exponentMeasured = exponentElement.Measured;
			var width = baseMeasured.Width + exponentMeasured.Width;
			var exponentYOffset = GetExponentYOffset();
			// For example, a base of 20 × 40 and an exponent of 12 × 24 with offset 12 give width
			// 32 and height max(40, 36) = 40.
			var height = Math.Max(baseMeasured.Height, exponentMeasured.Height + exponentYOffset);
			var retval = new SizeF(width, height);
			return retval;
		}


		public RectangleF BaseFrame(SizeF mySize)
		{
			var baseSize = Base.Measured;
			var baseWidth = baseSize.Width;
			var baseHeight = baseSize.Height;
			var myHeight = Measured.Height;
			// The base's bottom edge meets this element's bottom; the height comes from Measured
			// rather than from mySize.
			var topOffset = myHeight - baseHeight;
			return new RectangleF(0, topOffset, baseWidth, baseHeight);
		}

		public RectangleF ExponentFrame(SizeF mySize)
		{
			var baseFrame = BaseFrame(mySize);
			// The base frame starts at x 0, so its width is also its right edge; the exponent is
			// pinned to the top at y 0.
			var baseRight = baseFrame.Width;
			var exponentSize = Exponent.Measured;
			var exponentWidth = exponentSize.Width;
			var exponentHeight = exponentSize.Height;
			return new RectangleF(baseRight, 0, exponentWidth, exponentHeight);
		}


		// Layout elements.
		protected override void ArrangeChildrenIfPossible()
		{
			// The base class arrangement runs before the two children are placed.
			base.ArrangeChildrenIfPossible();
			var mySize = Arranged.Size;
			var baseAssigned = BaseFrame(mySize);
			var exponentAssigned = ExponentFrame(mySize);
			var baseElement = Base;
			var exponentElement = Exponent;
			baseElement.Arrange(baseAssigned);
			exponentElement.Arrange(exponentAssigned);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			IElement baseElement = Base;
			IElement exponentElement = Exponent;
			return new List<IElement> { baseElement, exponentElement };
		}
	}
}
