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
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Draws a bitmap resource as a nine-patch, sized according to SizeMode.
	/// </summary>
	public class ImageElement : Element, IRectStrategyElement
	{
		/// <summary>
		/// UsePassedIn keeps the base measure. ErrorFinder takes the size of the image version that
		/// the finder selects. The aspect modes derive size from the image's proportions.
		/// Bounds takes the whole available size and stretches the image over its frame.
		/// NonstretchImage takes the image's own size and draws it unscaled at the top left.
		/// ScaleToFitPreserveAspectRatio takes the largest size of the image's proportions that
		/// fits, and draws the image centred in its frame at those proportions; Fit does the same
		/// but never grows the image past its own size.
		/// </summary>
		public enum ImageSizeMode { UsePassedIn, ErrorFinder, AspectRatioAndWidth, AspectRatioAndSize, Fit, Bounds, NonstretchImage, ScaleToFitPreserveAspectRatio }


		public ImageElement(string path, ThicknessF nonStretch = default(ThicknessF))
			: this(null, path, nonStretch)
		{
		}

		/// <summary>
		/// The image at the source's path, as a child of parent.
		/// </summary>
		public ImageElement(IElement parent, ImageLoadSource source, ThicknessF nonStretch = default(ThicknessF))
			: this(parent, source.Path, nonStretch)
		{
		}

		ImageElement(IElement parent, string path, ThicknessF nonStretch)
			: base(parent)
		{
			this.BitmapPath = path;
			this.NonStretchThickness = nonStretch;
			this.SizeMode = ImageSizeMode.UsePassedIn;
		}

		IImageVersionElementErrorFinder VersionErrorFinder
		{ get; set; }

		public Color? ColorForAlphaImages
		{ get; set; }

		public void SetCustomErrorFunction(IImageVersionElementErrorFinder errorFinder)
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

		private IChildRectStrategy _RectStrategy;

		/// <summary>
		/// Where the element sits inside the frame its parent assigns; by default the whole frame.
		/// </summary>
		public void SetRectStrategy(IChildRectStrategy strat)
		{
			_RectStrategy = strat;
		}

		public override void Arrange(RectangleF assigned)
		{
			var strategy = _RectStrategy ?? ChildRectStrategies.ParentRect;
			var used = strategy.GetArrangedForChild(this, assigned);
			base.Arrange(used);
		}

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
					var version = provider.SelectImageVersion(bitmapPath, errorFinder, this);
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
			case ImageSizeMode.Bounds:
				return available;
			case ImageSizeMode.NonstretchImage:
				return this.NaturalImageSize(available.Width);
			case ImageSizeMode.ScaleToFitPreserveAspectRatio:
				return this.FitImageInside(available);
			case ImageSizeMode.Fit:
				{
					var fitted = this.FitImageInside(available);
					var natural = this.NaturalImageSize(available.Width);
					// Never larger than the image itself: a small icon keeps its own size.
					if (fitted.Width > natural.Width)
					{
						return natural;
					}
					return fitted;
				}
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

		/// <summary>
		/// The largest size of the image's proportions inside bounds: a 2:1 image in 100x100
		/// gives 100x50.
		/// </summary>
		public SizeF FitImageInside(SizeF bounds)
		{
			var aspectRatio = this.GetAspectRatioOfAnyImage();
			var widthFromHeight = bounds.Height * aspectRatio;
			if (bounds.Width >= widthFromHeight)
			{
				return new SizeF(widthFromHeight, bounds.Height);
			}
			return new SizeF(bounds.Width, bounds.Width / aspectRatio);
		}

		/// <summary>
		/// The points the version nearest requestedWidth (in points) covers when drawn unscaled:
		/// its pixel size over the screen scale.
		/// </summary>
		public SizeF NaturalImageSize(float requestedWidth)
		{
			float scale = Screen.MainScreen.Scale;
			var version = this.ResolveImageVersion(requestedWidth * scale);
			var size = version.Size;
			return new SizeF(size.Width / scale, size.Height / scale);
		}

		/// <summary>
		/// Where the image is drawn, in this element's own coordinates.
		/// </summary>
		public RectangleF ImageRect()
		{
			var frame = this.Arranged.Size;
			switch(this.SizeMode)
			{
			case ImageSizeMode.NonstretchImage:
				return this.Measured.ToRectangleF();
			case ImageSizeMode.Fit:
			case ImageSizeMode.ScaleToFitPreserveAspectRatio:
				var bounds = frame;
				if (this.SizeMode == ImageSizeMode.Fit)
				{
					bounds = new SizeF(Math.Min(frame.Width, this.Measured.Width), Math.Min(frame.Height, this.Measured.Height));
				}
				var fitted = this.FitImageInside(bounds);
				return ChildRectStrategies.Center.GetChildRect(frame.ToRectangleF(), fitted);
			default:
				return frame.ToRectangleF();
			}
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
			// In this element's own coordinates; see ImageRect for each size mode.
			var rect = this.ImageRect();
			var nonStretch = this.NonStretchThickness;
			var colorForAlpha = this.ColorForAlphaImages;
			this.PlatformDrawNinePatchBitmap(g, path, rect, nonStretch, colorForAlpha);
		}
	}
}
