/*
 * Draws one half of the converter readout: a stretched left- or right-hand background bitmap with
 * the amount on top and the unit name below it. Its measured height comes from its width through
 * the bitmap's estimated height-to-width ratio. At draw time the arranged internal height, less a
 * margin, is split between amount and name by AmountToNameFontRatio. Each text's font size is then
 * fitted to its own box. The geometry properties read the arranged internal size, so they depend
 * on the element having been arranged.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class UnitConverterDisplaySide : BorderedElement
	{
		// Properties
		public string Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				_Amount = value;
			}
		}

		// Methods
		public static ThicknessF GetPaddingProportions()
		{
			// Left and right are 5% of the width, top and bottom 10% of the height, as
			// DesiredPadding applies them.
			return new ThicknessF(0.05f, 0.1f, 0.05f, 0.1f);
		}

		public UnitConverterDisplaySide(IElement parent, string amount, string name, bool left) : base(parent)
		{
			Amount = amount;
			Name = name;
			IsLeftSide = left;
            // IsLeftSide is assigned before LoadBitmaps, and the bitmap path yielded by
            // DoGetBitmapPaths depends on it.
            LoadBitmaps();
		}

		public string BackgroundBitmapPath
		{
			get
			{
                bool left = IsLeftSide;
                string start = "UnitConverter.Other.converterDisplay";
                // The left display uses the Left bitmap and the right display uses the Right one.
                string rightLeft = left ? "Left" : "Right";
                return start + rightLeft;
			}
		}

		public ThicknessF DesiredPadding(SizeF size)
		{
			ThicknessF proportions = GetPaddingProportions();
			float width = size.Width;
			float height = size.Height;
			// For a 200 by 80 size this gives 10, 8, 10, 8 before rounding.
			var result = new ThicknessF(width*proportions.Left, height*proportions.Top, width*proportions.Right, height*proportions.Bottom);
			return result.RoundedThickness;
		}

		private float contentHeightForContentWidth(float width)
		{
			float proportion = BackgroundBitmapEstimatedHeightDividedByWidth;
			return (width*proportion).RoundToFloat();
		}

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			// Children are measured first. The returned size takes all the width and a height
			// scaled from that width, ignoring the available height.
			MeasureChildren(internalAvailable);

			float width = internalAvailable.Width;
			float designHeight = contentHeightForContentWidth(width);
			return new SizeF(width, designHeight);
		}

		public float InternalMargin
		{
			get
			{
                float height = (float) this.InternalArrangedHeight();
				float proportion = InternalYMarginProportion;
				return (height*proportion).RoundToFloat();
			}
		}

        public float AmountPlusNameHeight
        {
            get
            {
                float height = (float)this.InternalArrangedHeight();
                float margin = InternalMargin;
                return height - margin;
            }
        }

		public float AmountHeight
		{
			get
			{
				float height = AmountPlusNameHeight;
                float proportion = AmountToNameFontRatio;
				// The amount's share of the height is r/(1+r). With 90 units and a ratio of 2 this
				// is 60, and 0.5 is added before rounding.
				return (height*proportion/(1 + proportion) + 0.5f).RoundToFloat();
			}
		}

        public float NameHeight
        {
            get
            {
                float height = AmountPlusNameHeight;
                float amountHeight = AmountHeight;
                // The name takes whatever the amount leaves, so the two heights always add up to
                // AmountPlusNameHeight.
                return height - amountHeight;
            }
        }

		public SizeF AmountAvailable
		{
			get
			{
                float amountHeight = AmountHeight;
                ThicknessF margin = ContentToImageMargin;
				// Internal width less the left and right content margins. The name box uses the
				// same width.
				var internalWidth = (float)(this.InternalArrangedWidth() - margin.LinearWidth());
                var result = new SizeF(internalWidth.RoundToFloat(), amountHeight);
                return result;
            }
		}

		public SizeF NameAvailable
		{
			get
			{
                float nameHeight = NameHeight;
                ThicknessF margin = ContentToImageMargin;
                var internalWidth = (float)(this.InternalArrangedWidth() - margin.LinearWidth());
                var result = new SizeF(internalWidth.RoundToFloat(), nameHeight);
                return result;
            }
		}

		public Color ForegroundColor
		{
			get
			{
				return Color.Black;
			}
		}

		public AttributedString AttributedName
		{
			get
			{
				// Starts from a font of size 100, and ComputeSingleLineDrawingFontSize then sizes
				// the single line against NameAvailable. A new string is built on every read.
				var font = new CommonFont(100, false, false);
				Color foreground = ForegroundColor;
                var result = new AttributedString(Name, font, foregroundColor: foreground);
                SizeF available = NameAvailable;
                result.ComputeSingleLineDrawingFontSize(available);
                HorizontalAlignmentEnum alignment = HorizontalTextAlignment;
                result.HorizontalAlignmentQ = alignment;
				return result;
			}
		}

		public AttributedString AttributedAmount
		{
			get
			{
				var font = new CommonFont(100, false, false);
				Color foreground = ForegroundColor;
                var result = new AttributedString(Amount, font, foregroundColor: foreground);
                SizeF available = AmountAvailable;
                result.ComputeSingleLineDrawingFontSize(available);
                HorizontalAlignmentEnum alignment = HorizontalTextAlignment;
                result.HorizontalAlignmentQ = alignment;
                return result;
            }
		}

		public HorizontalAlignmentEnum HorizontalTextAlignment
		{
			get
			{
               // The left side aligns right and the right side aligns left, so both texts sit
               // beside the equals sign placed between them.
               return IsLeftSide ? HorizontalAlignmentEnum.Right : HorizontalAlignmentEnum.Left;
			}
		}

        public ThicknessF ContentToImageMargin
		{
			get
			{
                return ThicknessF.ProportionalThicknessIN(0.05f, 0.03f, 0.05f, 0.03f);
            }
		}

        public float NameX
        {
            get
            {
                ThicknessF margin = ContentToImageMargin;
                return (float)margin.Left;
            }
        }

        public float NameY
        {
            get
            {
                SizeF available = NameAvailable;
                // Anchors the name box to the bottom of the internal area, with its height taken
                // from NameAvailable.
                return (float)(this.InternalArrangedHeight() - available.Height);
            }
        }

		public override void Arrange(RectangleF assigned)
		{
			base.Arrange(assigned);
		}

		protected override IEnumerable<string> DoGetBitmapPaths()
		{
			yield return BackgroundBitmapPath;
		}

		public override void LocalDraw(GraphicsContext g)
		{
            RectangleF frame = this.ContentBounds();
            // Fixed 16-unit nine-patch insets keep the bitmap's border regions unstretched while
            // its middle stretches to the content bounds.
            var padding = new ThicknessF(16, 16, 16, 16);
			
			// Background bitmap
			string path = BackgroundBitmapPath;
            PlatformDrawNinePatchBitmap(g, path, frame, padding);
			
			AttributedString amount = AttributedAmount;
			AttributedString name = AttributedName;
			SizeF nameAvailable = NameAvailable;
			SizeF amountAvailable = AmountAvailable;
			ThicknessF margin = ContentToImageMargin;
			float nameX = NameX;
			float nameY = NameY;
            var nameRect = new RectangleF(nameX, nameY, nameAvailable.Width, nameAvailable.Height);
			// The amount shares the name's x and starts at the top content margin, so it is drawn
			// above the bottom-anchored name.
			var amountRect = new RectangleF(nameX, (float)(margin.Top), amountAvailable.Width, amountAvailable.Height);

			g.DrawTextFoo(amount, amountRect);
			g.DrawTextFoo(name, nameRect);
		}
	}
}
