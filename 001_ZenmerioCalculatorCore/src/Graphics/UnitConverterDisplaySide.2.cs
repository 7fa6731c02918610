using System;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Maths;
using Splat;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// One half of the converter readout: amount on top, unit name below, over a nine-patch
	/// background chosen by side.
	/// </summary>
	public class UnitConverterDisplaySide : BorderedElement
	{
		/// <summary>
		/// Used only to derive content height from width, so 90 wide gives 35 high.
		/// </summary>
		public const float BackgroundBitmapEstimatedHeightDividedByWidth = 35.0f / 90.0f; //The final height apparently gets rounded to an integer value 
		/// <summary>
		/// The amount row gets 1.4 parts of the text height for every 1 part the name row gets.
		/// </summary>
		public const float AmountToNameFontRatio = 1.4f;

		public const float InternalYMarginProportion = 0.02f;

		public UnitConverterDisplaySide(string amount, string name, bool left)
		{
			this.Amount = amount;
			this.Name = name;
			this.IsLeftSide = left;
		}

		public string Amount
		{ get { return _Amount; }
			set { _Amount = value; }
		}
		private string _Amount;

		public string Name
		{ get; set; }

		public bool IsLeftSide
		{ get; set; }

		/// <summary>
		/// Fractions of the element's size, in order left, top, right, bottom.
		/// </summary>
		public static ThicknessF GetPaddingProportions()
		{
			var theReturn = new ThicknessF(0.05f, 0.1f, 0.05f, 0.1f);
			return theReturn;
		}

		public string BackgroundBitmapPath
		{
			get
			{
				var isLeft = this.IsLeftSide;
				// The resource name ends in Left or Right, so both images must exist under these
				// exact names.
				var first = "UnitConverter.Other.converterDisplay";
				var second = isLeft ? "Left" : "Right";
				var theReturn = first + second;
				return theReturn;
			}
		}

		/// <summary>
		/// A 200 by 80 size gives 10, 8, 10, 8 after rounding.
		/// </summary>
		public ThicknessF DesiredPadding(SizeF size)
		{
			var proportions = GetPaddingProportions();
			var width = size.Width;
			var height = size.Height;
			var padding = new ThicknessF(width * proportions.Left, height * proportions.Top, width * proportions.Right, height * proportions.Bottom);
			var rounded = padding.RoundedThickness;
			return rounded;
		}

		async Task<IBitmap> BackgroundBitmap()
		{
			var path = this.BackgroundBitmapPath;
			var theReturn = await this.GetIBitmapAsync(path);
			return theReturn;
		}

		/// <summary>
		/// Blocks on the async bitmap load with Result, so the call does not return until the image
		/// is loaded.
		/// </summary>
		public SizeF BackgroundBitmapRawSize()
		{
			var bitmap = this.BackgroundBitmap().Result;
			var width = bitmap.Width;
			var height = bitmap.Height;
			var theReturn = new SizeF(width, height);
			return theReturn;
		}

		float contentHeightForContentWidth(float width)
		{
			var height = width * UnitConverterDisplaySide.BackgroundBitmapEstimatedHeightDividedByWidth;
			var rounded = FloatAdditions.RoundToFloat(height);
			return rounded;
		}

		/// <summary>
		/// Height follows width alone, so the available height never limits this element.
		/// </summary>
		public override SizeL DoUnadjustedMeasure(SizeF internalAvailable)
		{
			this.MeasureChildren(internalAvailable);
			var width = internalAvailable.Width;
			var height = this.contentHeightForContentWidth(width);
			var theReturn = new SizeL(width, height);
			return theReturn;
		}

		/// <summary>
		/// A fixed 2% of the arranged inner height, rounded, so 100 gives 2.
		/// </summary>
		public float InternalMargin
		{
			get
			{
				var internalContentHeight = (float)this.InternalArrangedHeight();
				var marginProportion = UnitConverterDisplaySide.InternalYMarginProportion;
				var proportional = internalContentHeight * marginProportion;
				var rounded = FloatAdditions.RoundToFloat(proportional);
				return rounded;
			}
		} //Margin above name and below amount, on each side of the unit converter display
		public float AmountPlusNameHeight
		{ get
			{
				var internalContentHeight = (float)this.InternalArrangedHeight(); 
				var internalMargin = this.InternalMargin;
				var theReturn = internalContentHeight - internalMargin;
				return theReturn;
			}
		}
		/// <summary>
		/// The extra 0.5 before rounding pushes the amount row up a unit, and the name row takes
		/// what is left. With 98, 98 times 1.4 over 2.4 is about 57.2, which rounds to 58, leaving
		/// 40 for the name.
		/// </summary>
		public float AmountHeight
		{ get
			{
				var amountPlusNameHeight = this.AmountPlusNameHeight;
				var amountToNameRatio = UnitConverterDisplaySide.AmountToNameFontRatio;
				var proportional = amountPlusNameHeight * amountToNameRatio / (1.0f + amountToNameRatio);
				return FloatAdditions.RoundToFloat(proportional + 0.5f);
			}
		}
		public float NameHeight
		{
			get
			{
				var amountPlusNameHeight = this.AmountPlusNameHeight;
				var amountHeight = this.AmountHeight;
				var theReturn = amountPlusNameHeight - amountHeight;
				return theReturn;
			}
		}

		public SizeF AmountAvailable
		{
			get 
			{
				var height = this.AmountHeight;
				var margin = this.ContentToImageMargin;
				// Both text rows share this width: the inner width less the side margins of the
				// text inset.
				var width = (float)(this.InternalArrangedWidth() - margin.LinearWidth());
				var theReturn = new SizeF(width.RoundToFloat(), height);
				return theReturn;
			}
		}

		public SizeF NameAvailable
		{
			get 
			{
				var height = this.NameHeight;
				var margin = this.ContentToImageMargin;
				var width = (float)(this.InternalArrangedWidth() - margin.LinearWidth());
				var theReturn = new SizeF(width.RoundToFloat(), height);
				return theReturn;
			}
		}

		public Color ForegroundColor
		{ get { return Color.Black; }
		}

		public AttributedString AttributedName
		{
			get
			{
				// Text starts at 100 points and is then shrunk to fit its row, so 100 is the
				// largest size it can reach.
				var font = new PCLFont(100.0f);
				var color = this.ForegroundColor;
				var name = this.Name;
				var theAttributed = new AttributedString(name, font, color);
				var available = this.NameAvailable;
				theAttributed.ReduceFontSizeToFit(available);
				theAttributed.HorizontalAlignmentQ = this.HorizontalTextAlignment;
				return theAttributed;
			}
		}

		public AttributedString AttributedAmount
		{
			get
			{
				var font = new PCLFont(100.0f);
				var color = this.ForegroundColor;
				var amount = this.Amount;
				var theAttributed = new AttributedString(amount, font, color);
				var available = this.AmountAvailable;
				theAttributed.ReduceFontSizeToFit(available);
				theAttributed.HorizontalAlignmentQ = this.HorizontalTextAlignment;
				return theAttributed;
			}
		}

		/// <summary>
		/// Text leans toward the equals sign: right-aligned on the left panel, left-aligned on the
		/// right panel.
		/// </summary>
		public HorizontalAlignmentEnum HorizontalTextAlignment
		{
			get 
			{
				var isLeft = this.IsLeftSide;
				if (isLeft)
				{
					return HorizontalAlignmentEnum.Right;
				}
				else 
				{
					return HorizontalAlignmentEnum.Left;
				}
			}
		}

		public ThicknessF ContentToImageMargin
		{
			get
			{
				var theReturn = ThicknessF.ProportionalThicknessIN(0.05f, 0.03f, 0.05f, 0.03f);
				return theReturn;
			}
		}

		public float NameX
		{
			get 
			{
				var margin = this.ContentToImageMargin;
				var left = (float)margin.Left;
				return left;
			}
		}

		/// <summary>
		/// The name row sits at the bottom of the inner area, flush with its lower edge.
		/// </summary>
		public float NameY
		{
			get 
			{
				var margin = this.ContentToImageMargin;
				var nameHeight = this.NameAvailable.Height;
				var imageHeight = (float)this.InternalArrangedHeight();
				var theReturn = (float)(imageHeight - nameHeight);
				return theReturn;
			}
		}

		public override void Arrange(RectangleF assigned)
		{
			base.Arrange (assigned);
		}

		public override void Draw(GraphicsContext g)
		{
			base.Draw(g);

			var rect = this.ContentFrame();
			// Fixed 16-unit edges of the background image that stay unstretched when it is scaled.
			var padding = new ThicknessF(16, 16, 16, 16);
			var pw = this.BackgroundBitmapPath;
			this.PlatformDrawNinePatchBitmap(g, pw, rect, padding);

			var alignment = this.HorizontalTextAlignment;
			// The amount text goes into the upper rectangle and the unit name into the lower one.
			var nameAtt = this.AttributedAmount;
			var amountAtt = this.AttributedName;
			var nameAvailable = this.NameAvailable;
			var amountAvailable = this.AmountAvailable;
			var margin = this.ContentToImageMargin;

			var nameX = this.NameX;
			var nameY = this.NameY;
			var nameRect = new RectangleF(nameX, nameY, nameAvailable.Width, nameAvailable.Height);
			var amountRect = new RectangleF(nameX, (float)margin.Top, amountAvailable.Width, amountAvailable.Height);
			var tempSize = this.Arranged.Size;

			g.DrawText(nameAtt, amountRect);
			g.DrawText(amountAtt, nameRect);
		}
	}
}
