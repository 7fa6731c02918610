/*
 * Finds the raw pixel size of a display side's background bitmap. The bitmap at
 * BackgroundBitmapPath is loaded on a thread-pool task, and BackgroundBitmapRawSize blocks on that
 * task's result. The constructor stores the amount, the name and which side this is.
 */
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
	internal partial class UnitConverterDisplaySide
	{
		/// <summary>
		/// Estimated height over width, so a 90-wide background comes out 35 high.
		/// </summary>
		public const float BackgroundBitmapEstimatedHeightDividedByWidth = 35.0f / 90.0f; //The final height apparently gets rounded to an integer value 
		public const float AmountToNameFontRatio = 1.4f;

		public const float InternalYMarginProportion = 0.02f;

		public UnitConverterDisplaySide(string amount, string name, bool left) : base(null)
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

		/// <summary>
		/// The bitmap of one resource file, loaded off the calling thread.
		/// </summary>
		Task<IBitmap> GetIBitmapAsync(string path)
		{
			return Task.Run(() => this.GetIBitmap(path));
		}

		async Task<IBitmap> BackgroundBitmap()
		{
			var path = this.BackgroundBitmapPath;
			var theReturn = await this.GetIBitmapAsync(path);
			return theReturn;
		}

		public SizeF BackgroundBitmapRawSize()
		{
			// Result blocks the caller until the load finishes, and a failed load is thrown
			// wrapped in an AggregateException.
			var bitmap = this.BackgroundBitmap().Result;
			var width = bitmap.Width;
			var height = bitmap.Height;
			var theReturn = new SizeF(width, height);
			return theReturn;
		}
	}
}
