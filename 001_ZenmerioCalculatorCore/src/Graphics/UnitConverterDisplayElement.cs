/*
 * Lays out a unit-conversion readout as three children in a row: the input side on the left, an
 * equals-sign image in the middle and the output side on the right. The context constructor reads
 * the input and output amount strings and unit names into two UnitConverterDisplaySide instances.
 * Each side is padded through FinishConstruction, and the equals image is loaded from its resource
 * path. Measuring fixes the element's height at a proportion of its width and splits the width
 * between the equals slot and two equal side slots. Arranging then places the sides against the
 * left and right edges and centres the equals sign vertically between them.
 */
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class UnitConverterDisplayElement : BorderedElement, ILayoutNode, IClearLayout, ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetNativeScrollOffset, IHideSystemKeyboard, ITreeDescription, ITreeOwnerDescription, IInvalidate, IGetAccessibilityInfo, ICopyPaste, ICopyText, IPasteTo, IGetCopyPaste, IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IExternalKeyboard, IScrollerVisibilityChanged
	{
        public void FinishConstruction(UnitConverterDisplaySide side)
        {
            // Both sides receive the same proportional padding from SidePadding.
            ThicknessF sidePadding = SidePadding;
            side.SetPadding(sidePadding);
        }

		public ThicknessF SidePadding
		{
			get
			{
				return ThicknessF.ProportionalThicknessIN(0.05f, 0.03f, 0.05f, 0.03f);
			}
		}

		public UnitConverterDisplaySide LeftFromContext(UnitConverterContext context)
		{
            string amount = context.InputAmountDisplayString;
            string name = context.InputUnitName;
            var side = new UnitConverterDisplaySide(this, amount, name, true);
            FinishConstruction(side);
            return side;
        }

		public UnitConverterDisplaySide RightFromContext(UnitConverterContext context)
		{
            string amount = context.OutputAmountString;
            string name = context.OutputUnitName;
            var side = new UnitConverterDisplaySide(this, amount, name, false);
            FinishConstruction(side);
            return side;
        }

        public ImageElement EqualsSignElement(UnitConverterContext context)
        {
            string path = "UnitConverter.Other.converterEqualsSign";
            var result = ImageElements.FromPath(this, path);
            result.SizeMode = ImageElement.ImageSizeMode.Bounds;
            return result;
        }

		/// <summary>
		/// Chains to the parent-only constructor first, so the dark background is set before the
		/// children are built and assigned.
		/// </summary>
		public UnitConverterDisplayElement(IElement parent, UnitConverterContext context) : this(parent)
		{
            UnitConverterDisplaySide left = LeftFromContext(context);
            UnitConverterDisplaySide right = RightFromContext(context);
            ImageElement equalsElement = EqualsSignElement(context);

            EqualsSign = equalsElement;
            LeftSide = left;
            RightSide = right;
		}

		public UnitConverterDisplayElement(IElement parent) : base(parent)
		{
            SetBackgroundColor(Color.FromArgb(255, 34, 35, 47));
		}

		public float EqualsSignWidth(float myWidth)
		{
			// Uses the same rounded width that MeasureChildren gives the equals slot.
			float unrounded = myWidth*EqualsSignWidthProportion;
			return unrounded.RoundToFloat();
		}

		public override void MeasureChildren(SizeF available)
		{
			UnitConverterDisplaySide left = LeftSide;
			UnitConverterDisplaySide right = RightSide;
			ImageElement equalsSign = EqualsSign;
			
			float width = available.Width;
			float internalHeight = available.Height;
			
			float eqWidth = (width*EqualsSignWidthProportion).RoundToFloat();
			// Each side gets half of what the equals slot leaves. Both sides receive the same size
			// and the full internal height.
			float leftEtcWidth = ((width - eqWidth)/2).RoundToFloat();
			
			var leftRight = new SizeF(leftEtcWidth, internalHeight);
			var eq = new SizeF(eqWidth, internalHeight);
			
			left.Measure(leftRight);
			right.Measure(leftRight);
			equalsSign.Measure(eq);
		}

		public override SizeF DoUnadjustedMeasure(SizeF available)
		{
			float width = available.Width;
			float proportional = 0.207f;
			// Height is 0.207 of the width rounded to a whole number, so a 1000-wide display is
			// 207 high. The children are measured against that same size before it is returned.
			float cm = (width*proportional).RoundToInt();
			var result = new SizeF(width, cm);
			var constrained = new SizeF(width, cm);
			MeasureChildren(constrained);
			return result;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			float width = internalSize.Width;
			float height = internalSize.Height;
			
			IElement equalsSign = EqualsSign;
			SizeF equalsSize = equalsSign.Measured;
			float equalsWidth = equalsSize.Width;
			float equalsHeight = equalsSize.Height;

			// Uses the equals sign's measured width rather than the proportion, so the side widths
			// follow whatever size the image actually measured. With width 1000 and an equals
			// width of 100, each side is 450, the equals sign starts at x 450 and the right side
			// at x 550.
			float leftRightWidth =((width-equalsWidth)/2).RoundToFloat();
			var leftRect = new RectangleF(0, 0, leftRightWidth, height);
			var rightRect = new RectangleF(width - leftRightWidth, 0, leftRightWidth, height);
			// Only the equals sign is centred vertically. The two sides take the full height.
			var eqRect = new RectangleF(leftRightWidth, ((height - equalsHeight)/2).RoundToFloat(), equalsWidth, equalsHeight);
			
			BorderedElement left = LeftSide;
			BorderedElement right = RightSide;
			
			ArrangeChild(left, leftRect);
			ArrangeChild(equalsSign, eqRect);
			ArrangeChild(right, rightRect);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			IElement left = LeftSide;
			IElement eq = EqualsSign;
			IElement right = RightSide;
			// Returns the children in the same left, equals, right order used when arranging.
			return new List<IElement>{left, eq, right};
		}
	}
}
