/*
 * Places two buttons side by side, or a single button alone, inside a bordered element. Before
 * measuring, both buttons get the same minimum width and text padding. The element then takes the
 * full available width and the height of the taller button. Arranging splits the spare width into
 * three equal gaps, or gives a lone button the whole area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	// Gets OK left, Cancel right
	public class TwoButtonElement : BorderedElement
	{
		/// <summary>
		/// Setting a different button makes this element its parent. Assigning the same button
		/// again does nothing, and setting null leaves the old button's parent as it was.
		/// </summary>
		ButtonElement _Button1;
		ButtonElement _Button2;

		public ButtonElement Button1
		{
			get
			{
				return _Button1;
			}
			set
			{
				if (_Button1 != value)
				{
					_Button1 = value;
					if (value != null)
					{
						value.SetParent(this);
					}
				}
			}
		}

		public ButtonElement Button2
		{
			get
			{
				return _Button2;
			}
			set
			{
				if (_Button2 != value)
				{
					_Button2 = value;
					if (value != null)
					{
						value.SetParent(this);
					}
				}
			}
		}

		public TwoButtonElement(IElement parent, Func<IElement, ButtonElement> left, Func<IElement, ButtonElement> right) : base(parent)
		{
			Button1 = FuncAdditions.SafeInvoke<IElement, ButtonElement>(left, this, ErrorHandling.BreakPoint);
			Button2 = FuncAdditions.SafeInvoke<IElement, ButtonElement>(right, this, ErrorHandling.None);
		}

		public TwoButtonElement(IElement parent, ButtonElement left, ButtonElement right) : base(parent)
		{
			Button1 = left;
			Button2 = right;
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var b1 = Button1;
			var b2 = Button2;
			var list = new List<ButtonElement> { b1, b2 };
			// Remove drops one null per call, so the loop runs until no null is left.
			while (list.Remove(null))
			{
                
			}
			return list;
		}

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
			// A missing button counts as height 0.
			var height1 = Button1 == null ? 0 : Button1.Measured.Height;
			var height2 = Button2 == null ? 0 : Button2.Measured.Height;
			var height = Math.Max(height1, height2);
			var width = available.Width;
			return new SizeF(width, height);
		}

        public override void MeasureChildren(SizeF internalAvailable)
        {
            var b1 = Button1;
            var b2 = Button2;
    		// Each button's minimum width is 35% of the available width, capped at 0.9 inch. With
    		// 300 available and 0.9 inch equal to 90, both buttons get 90. These values are set
    		// before base.MeasureChildren so that measurement uses them.
    		var buttonWidth = (float)Math.Min(internalAvailable.Width * 0.35f, Screen.MainScreen.ScreenInches(0.9f));
    		b1?.MinWidth = buttonWidth;
    		var padding = ThicknessF.ProportionalThicknessCM(0.15f, 0.12f);
    		b1?.SetTextPadding(padding);
    		if (b2 != null)
    		{
    			b2.MinWidth = buttonWidth;
    			b2.SetTextPadding(padding);
    		}
			base.MeasureChildren(internalAvailable);
        }

		public void UnadjustedArrangeTwoChildren(SizeF internalSize)
		{
			// Needs both buttons. With a width of 300 and buttons 90 wide, between is 40: the
			// first button spans 40 to 130 and the second 170 to 260, leaving 40 at each edge and
			// in the middle. Each button is centred vertically.
			var b1 = Button1;
			var b2 = Button2;
			var s1 = b1.Measured;
			var s2 = b2.Measured;
			var totalSpace = internalSize.Width;
			var totalWidth = s1.Width + s2.Width;
			var between = (totalSpace - totalWidth) / 3;
            between = FloatAdditions.RoundToFloat(between);
            
			var extra = internalSize.Height - s1.Height;
			var top1 = (float)(extra / 2);
            top1 = FloatAdditions.RoundToFloat(top1);
            

            extra = internalSize.Height - s2.Height;
			var top2 = (float)(extra / 2);
            top2 = FloatAdditions.RoundToFloat(top2);

            var right1 = (internalSize.Width - between) / 2;
            right1 = FloatAdditions.RoundToFloat(right1);
            
			var left2 = (internalSize.Width + between) / 2;
            left2 = FloatAdditions.RoundToFloat(left2);

			var left1 = (float)(right1 - s1.Width);

			var rect1 = new RectangleF(left1, top1, b1.Measured.Width, b1.Measured.Height);
			var rect2 = new RectangleF(left2, top2, b2.Measured.Width, b2.Measured.Height);

			b1.Arrange(rect1);
			b2.Arrange(rect2);
		}

		public void UnadjustedArrangeOneChild(SizeF internalSize)
		{
			// Passes 0.5 for every nail argument over the whole internal area.
			var only = GetDefaultChildren().First() as ButtonElement;

			var available = new RectangleF(0, 0, internalSize.Width, internalSize.Height);

			only.ArrangeWithNail(available, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f);
		}

        public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			// Only exactly one child takes the single path. Any other count runs the two-button
			// path, which needs both buttons.
			if (GetDefaultChildren().Count() == 1)
			{
				UnadjustedArrangeOneChild(internalSize);
            }
			else
			{
				UnadjustedArrangeTwoChildren(internalSize);
			}
		}
	}

	public static class TwoButtonElements
	{
		public static TwoButtonElement OKCancel(IElement parent, CommonFont font, Action ok, Action cancel)
		{
			var okModel = new ButtonModel(new AttributedString("OK", font), null, ok);
			var cancelModel = new ButtonModel(new AttributedString("Cancel", font), null, cancel);
			// Both buttons use the TextOrImage strategy and start with no parent, and the
			// TwoButtonElement setters reparent them.
			var okButton = ButtonElements.Measuring(null, okModel);
			var cancelButton = ButtonElements.Measuring(null, cancelModel);
			return new TwoButtonElement(parent, okButton, cancelButton);
		}

		public static TwoButtonElement CreateIfAnyNotNull(IElement parent, Func<IElement, ButtonElement> left, Func<IElement, ButtonElement> right)
		{
			// Both factories run and a TwoButtonElement is built before the check.
			var result = new TwoButtonElement(parent, left, right);
			// Null only when both factories yield no button.
			if (result.Button1 == null && result.Button2 == null)
			{
				return null;
			}
			return result;
		}
	}
}
