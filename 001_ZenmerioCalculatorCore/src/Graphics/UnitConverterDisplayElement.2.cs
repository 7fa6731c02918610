using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Lays out the two readout panels with the equals-sign image centred between them.
	/// </summary>
	public class UnitConverterDisplayElement : BorderedElement
	{
		public const float EqualsSignWidthProportion = 0.055f;

		/// <summary>
		/// Runs the parameterless constructor first so the background colour is set before the
		/// children are built.
		/// </summary>
		public UnitConverterDisplayElement(UnitConverterContext context) : this()
		{
			var left = this.LeftFromContext(context);
			var right = this.RightFromContext(context);
			var equals = this.EqualsSignElement(context);
			this.EqualsSign = equals;
			this.LeftSide = left;
			this.RightSide = right;
		}

		public UnitConverterDisplayElement()
		{
			this.BackgroundColor = Color.FromArgb(255, 34, 35, 47);
		}

		/// <summary>
		/// Both sides get the same proportional padding, so they stay mirror images.
		/// </summary>
		public void FinishConstruction(UnitConverterDisplaySide side)
		{
			var padding = this.SidePadding; 
			side.Padding = padding;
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
			var amount = context.InputAmountDisplayString;
			var name = context.InputUnitName;
			var theReturn = new UnitConverterDisplaySide(amount, name, true);
			this.FinishConstruction(theReturn);
			return theReturn;
		}

		public UnitConverterDisplaySide RightFromContext(UnitConverterContext context)
		{
			var amount = context.OutputAmountString;
			var name = context.OutputUnitName;
			var theReturn = new UnitConverterDisplaySide(amount, name, false);
			this.FinishConstruction(theReturn);
			return theReturn;
		}

		public ImageElement EqualsSignElement(UnitConverterContext context)
		{
			var path = "UnitConverter.Other.converterEqualsSign";
			// The sign's height follows its width and the image's aspect ratio.
			var theReturn = new ImageElement(path) 
			{ SizeMode = ImageElement.ImageSizeMode.AspectRatioAndWidth };
			return theReturn;
		}

		public UnitConverterDisplaySide LeftSide
		{ get; set; }

		public UnitConverterDisplaySide RightSide
		{ get; set; }

		public ImageElement EqualsSign
		{ get; set; }

		/// <summary>
		/// DON'T FORGET TO ROUND INPUT
		/// </summary>
		public float EqualsSignWidth(float myWidth)
		{
			var theReturn = (myWidth * UnitConverterDisplayElement.EqualsSignWidthProportion).RoundToFloat();
			return theReturn;
		}

		public override void MeasureChildren(SizeF available)
		{
			var left = this.LeftSide;
			var right = this.RightSide;
			var equals = this.EqualsSign;
			var totalWidth = available.Width;
			var totalHeight = available.Height;
			// Width 400 gives a 22 sign and 189 for each side.
			var equalsSignWidth = (totalWidth * UnitConverterDisplayElement.EqualsSignWidthProportion).RoundToFloat();
			var balancedEqualSignWidth = ((totalWidth - equalsSignWidth) / 2.0f).RoundToFloat();
			var leftRightSize = new SizeF(balancedEqualSignWidth, totalHeight);
			var equalsSignSize = new SizeF(equalsSignWidth, totalHeight);
			left.Measure(leftRightSize);
			right.Measure(leftRightSize);
			equals.Measure(equalsSignSize);
		}

		public override SizeL DoUnadjustedMeasure(SizeF available)
		{
			var width = available.Width;
			// Height is 0.207 of the width, so 400 wide gives 83 high.
			var height = width * 0.207f;
			var roundedHeight = height.RoundToInt();
			var theReturn = new SizeL(width, roundedHeight);
			var adjustedAvailable = new SizeF(width, roundedHeight);
			// Children are measured against the rounded height rather than the offered one.
			this.MeasureChildren(adjustedAvailable);
			return theReturn;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var totalWidth = internalSize.Width;
			var totalHeight = internalSize.Height;

			var equals = this.EqualsSign;
			var measured = equals.Measured;
			var equalsSignWidth = measured.Width;
			var equalsSignHeight = measured.Height;

			// This uses the sign's measured width, which can differ from the width it was offered
			// in MeasureChildren.
			var balancedEqualSignWidth = ((totalWidth - equalsSignWidth) / 2.0f).RoundToFloat();
			var leftRect = new RectangleF(0, 0, balancedEqualSignWidth, totalHeight);
			// The right panel is placed from the far edge, so any rounding leftover ends up beside
			// the sign.
			var rightRect = new RectangleF(totalWidth - balancedEqualSignWidth, 0, balancedEqualSignWidth, totalHeight);

			//equals sign middle:
			var rect = new RectangleF(balancedEqualSignWidth, ((totalHeight - equalsSignHeight) / 2.0f).RoundToFloat(), 
				equalsSignWidth, equalsSignHeight);


			var left = this.LeftSide;
			var right = this.RightSide;

			this.ArrangeChild(left, leftRect);
			this.ArrangeChild(equals, rect);
			this.ArrangeChild(right, rightRect);
		}

		/// <summary>
		/// Children are listed left to right, matching the order they are arranged in.
		/// </summary>
		public override IEnumerable<IElement> GetDefaultChildren()
		{
			IElement left = this.LeftSide;
			IElement equals = this.EqualsSign;
			IElement right = this.RightSide;
			var theReturn = new List<IElement>(){left, equals, right};
			return theReturn;
		}
	}
}
