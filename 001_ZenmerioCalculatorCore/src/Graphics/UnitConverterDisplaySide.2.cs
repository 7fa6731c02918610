using System;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// One half of the converter readout: amount on top, unit name below, over a nine-patch
	/// background chosen by side.
	/// </summary>
	internal partial class UnitConverterDisplaySide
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
		private string _Amount;

		public string Name
		{ get; set; }

		public bool IsLeftSide
		{ get; set; }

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
