/*
 * Lays out one or two buttons side by side in a bordered row. Null buttons are dropped from the
 * children, and the arrange step picks the one-child or the two-child layout by how many remain.
 * Measuring gives both buttons the same minimum width and padding before the base measures them.
 * The row then takes the full available width and the height of the taller button.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Maths;
using System.Linq;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TwoButtonElement : BorderedElement
	{
		public TwoButtonElement(MeasuringButtonElement left, MeasuringButtonElement right)
		{
			this.Button1 = left;
			this.Button2 = right;
		}

		#region Buttons

		public MeasuringButtonElement Button1
		{
			get;
			set;
		}

		public MeasuringButtonElement Button2
		{
			get;
			set;
		}

		#endregion

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			ButtonElement left = this.Button1;
			ButtonElement right = this.Button2;

			var result = new List<ButtonElement>
			{
				left, right
			};

			// Remove returns true as long as it found a null, so the empty loop strips every null.
			while(result.Remove(null))
			{
			}

			return result;
		}

		public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			float firstH = Button1.Measured.Height;

			float lastH;

			if(Button2 != null)
			{
				lastH = Button2.Measured.Height;
			}
			else
			{
				lastH = 0;
			}

			float height = Math.Max(firstH, lastH);

			float width = available.Width;

			var ret = new SizeL(width, height);

			return ret;
		}

		public override void MeasureChildren(SizeF internalAvailable)
		{
			var        first = Button1;
			ButtonElement last  = Button2;

			// Each button's minimum width is the smaller of 35% of the row width and 0.9 inch on
			// the main screen.
			float minW = Math.Min(
				internalAvailable.Width * 0.35f,
				(float)Screen.MainScreen.ScreenInches(0.9f)
			);

			first.MinWidth = minW;

			var x = ThicknessF.ProportionalThicknessCM(0.15f, 0.12f);
			first.TextPadding = x;

			if(last != null)
			{
				last.MinWidth     = minW;
				last.TextPadding = x;
			}
				
			base.MeasureChildren(internalAvailable);
		}

		public void UnadjustedArrangeTwoChildren(SizeF internalSize)
		{
			var left = Button1;
			ButtonElement right = Button2;

			var leftSize  = left.Measured;
			var rightSize = right.Measured;

			var w = internalSize.Width;

			var totalW = leftSize.Width + rightSize.Width;

			var totalSpace = w - totalW;
			// A third of the leftover width becomes the gap between the buttons, centred on the
			// row. For w 300 and button widths 80 and 100, sep = 40, x0 = 130 and x1 = 170, so the
			// left button spans 50 to 130 and the right one spans 170 to 270.
			var sep        = (totalSpace / 3f).RoundToFloat();

			// Each button is centred vertically on its own height.
			var leftDY = ((internalSize.Height - leftSize.Height) / 2).RoundToFloat();
			var rightDY = ((internalSize.Height - rightSize.Height) / 2).RoundToFloat();

			var x0   = ((internalSize.Width - sep) / 2).RoundToFloat();
			var x1   = ((internalSize.Width + sep) / 2).RoundToFloat();

			var leftRect  = new RectangleF(x0 - leftSize.Width, leftDY, leftSize.Width, leftSize.Height);
			var rightRect = new RectangleF(x1, rightDY, rightSize.Width, rightSize.Height);

			left.Arrange(leftRect);
			right.Arrange(rightRect);
		}

		public void UnadjustedArrangeOneChild(SizeF internalSize)
		{
			// Takes the only non-null button, whichever of the two it is.
			var only = GetDefaultChildren().First() as ButtonElement;

			var exact = new RectangleF(0, 0, internalSize.Width, internalSize.Height);

			only.ArrangeWithNail(exact, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f
			                     , float.MinValue);
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var children = this.GetDefaultChildren();
			int count = children.Count();

			if(count == 1)
			{
				UnadjustedArrangeOneChild(internalSize);
			}
			else
			{
				UnadjustedArrangeTwoChildren(internalSize);
			}
		}
	}
}
