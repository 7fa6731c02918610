using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Splat;
using System.Runtime.CompilerServices;

using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Draws a bitmap resource as a nine-patch, sized according to SizeMode.
	/// </summary>
	public class ImageElement : Element
	{
		/// <summary>
		/// UsePassedIn keeps the base measure. ErrorFinder takes the size of the image version that
		/// the finder selects. The aspect modes derive size from the image's proportions.
		/// </summary>
		public enum ImageSizeMode { UsePassedIn, ErrorFinder, AspectRatioAndWidth, AspectRatioAndSize }


		public ImageElement(string path, ThicknessF nonStretch = default(ThicknessF))
			: base(null)
		{
			this.BitmapPath = path;
			this.NonStretchThickness = nonStretch;
			this.SizeMode = ImageSizeMode.UsePassedIn;
		}

		IImageVersionErrorFinder VersionErrorFinder
		{ get; set; }

		public Color? ColorForAlphaImages
		{ get; set; }

		public void SetCustomErrorFunction(IImageVersionErrorFinder errorFinder)
		{
			this.VersionErrorFinder = errorFinder;
			// Setting an error finder also switches the sizing mode, so set SizeMode after this
			// call, not before.
			this.SizeMode = ImageSizeMode.ErrorFinder;
		}

		public ImageSizeMode SizeMode
		{ get; set; }

		public string BitmapPath
		{ get; set; }

		public ThicknessF NonStretchThickness
		{ get; set; }

		public override SizeF DoMeasure(SizeF available)
		{
			var regular = base.DoMeasure(available);
			var mode = this.SizeMode;
			CalculatorResourceProvider provider = new CalculatorResourceProvider();
			switch(mode)
			{
			case ImageSizeMode.ErrorFinder:
				{ 
					var bitmapPath = this.BitmapPath;
					var errorFinder = this.VersionErrorFinder;
					var version = provider.SelectImageVersion(bitmapPath, errorFinder);
					var theReturn = (SizeF)version.Size;
					return theReturn;
				}
			case ImageSizeMode.UsePassedIn:
				return regular;
			// Height follows the width and ignores the available height, so the result can be
			// taller than offered.
			case ImageSizeMode.AspectRatioAndWidth:
				var width = available.Width;
				var aspectRatio = this.GetAspectRatioOfAnyImage();
				var height = (width / aspectRatio).RoundToFloat();
				var theReturn2 = new SizeF(width, height);
				return theReturn2;
			case ImageSizeMode.AspectRatioAndSize:
				var width3 = available.Width;
				var height3 = available.Height;
				var aspectRatio3 = this.GetAspectRatioOfAnyImage();
				// If the available width exceeds what the height allows, the height sets the
				// limit. Otherwise the width does, and the height is rounded.
				var limitWidth = height3 * aspectRatio3;
				float desiredWidth; float desiredHeight;
				if(width3 >= limitWidth)
				{
					desiredWidth = limitWidth;
					desiredHeight = height3;
				}
				else
				{
					desiredWidth = width3;
					desiredHeight = (desiredWidth / aspectRatio3).RoundToFloat();
				}
				var theReturn3 = new SizeF(desiredWidth, desiredHeight);
				return theReturn3;
			default:
				throw new NotImplementedException();
			}
		}

		public ImageVersion ResolveImageVersion(float requestedWidth)
		{
			var bitmapPath = this.BitmapPath;
			CalculatorResourceProvider provider = new CalculatorResourceProvider();
			// A fractional width is truncated, so 99.9 requests 99.
			var version = provider.SelectImageVersion(bitmapPath, (int)requestedWidth); //The required width is passed in as an int 
			return version;
		}

		public float GetAspectRatioOfAnyImage()
		{
			var bitmapPath = this.BitmapPath;
			CalculatorResourceProvider provider = new CalculatorResourceProvider();
			// Any version serves here, on the assumption that every version has the same
			// proportions; 100 is just a request width.
			var width = 100;
			var version = provider.SelectImageVersion(bitmapPath, width);
			var size = version.Size;
			var theReturn = (float)size.Width / (float)size.Height;
			return theReturn;
		}

		public float ActualImageWidth(float requestedWidth)
		{
			var version = this.ResolveImageVersion(requestedWidth);
			var theReturn = version.Size.Width;
			return theReturn;
		}

		public override bool GetCanDraw()
		{
			return true;
		}

		public override void Draw(GraphicsContext g)
		{
			base.Draw(g);
			var path = this.BitmapPath;
			// Drawn at the origin with the arranged size, in this element's own coordinates.
			var rect = this.Arranged.Size.ToRectangleF();
			var nonStretch = this.NonStretchThickness;
			var colorForAlpha = this.ColorForAlphaImages;
			this.PlatformDrawNinePatchBitmap(g, path, rect, nonStretch, colorForAlpha);
		}
	}
}
