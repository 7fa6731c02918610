/*
 * Converts arranged rectangles into FrameLayout parameters: the rectangle's origin becomes the
 * left and top margins and its size becomes the width and height. It also compares existing
 * parameters with a rectangle to within one pixel, and AndroidViewAdditions uses that comparison
 * to decide whether to replace a view's parameters.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Common = Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics;

using Android.Graphics;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using System.Drawing;
using Android.Widget;

namespace Zenmerio.Droid
	{
	public static class FrameLayoutParamsAdditions
		{
		public static FrameLayout.LayoutParams FromRectangleF(RectangleF rect, ViewGroup.LayoutParams existing)
			{
			// The casts truncate toward zero: a rectangle at 10.7, 4.2 sized 99.9 by 50.5 gives
			// margins 10 and 4 and a size of 99 by 50.
			var w = (int)rect.Width;
			var h = (int)rect.Height;
			var x = (int)rect.X;
			var y = (int)rect.Y;
			// Existing FrameLayout params are changed in place and returned, keeping their other
			// fields; any other kind is replaced by new params.
			var layoutParams = existing as FrameLayout.LayoutParams;
			if (layoutParams == null)
				{
				layoutParams = new FrameLayout.LayoutParams(w, h);
				}
			else
				{
				layoutParams.Width = w;
				layoutParams.Height = h;
				}
			layoutParams.LeftMargin = x;
			layoutParams.TopMargin = y;
			return layoutParams;
			}

		public static FrameLayout.LayoutParams FromElement(IElement source, ViewGroup.LayoutParams recycleLayoutParams)
			{
			var arranged = source.Arranged;
			var nan = arranged.IsNaN();
			// A NaN rectangle falls back to Empty, giving zero size at the origin.
			var use = nan? RectangleF.Empty : arranged;
			var converted = FromRectangleF(use, recycleLayoutParams);
			return converted;
			}

		public static bool FrameLayoutParamsMatchRectangle(this FrameLayout.LayoutParams layoutParams, RectangleF arranged)
			{
			// Each difference must be under 1: a margin of 10 matches an X of 10.7 but not 11.
			// Because FromRectangleF truncates, params just built from a non-negative rectangle
			// always match it.
			if (
				Math.Abs(layoutParams.LeftMargin - arranged.X) < 1 &&
				Math.Abs(layoutParams.TopMargin - arranged.Y) < 1 &&
				Math.Abs(layoutParams.Width - arranged.Width) < 1 &&
				Math.Abs(layoutParams.Height - arranged.Height) < 1
				)
				return true;
			return false;
			}

		public static bool ViewLayoutParamsMatchRectangle(this ViewGroup.LayoutParams layoutParams, RectangleF arranged)
			{
			if (layoutParams is FrameLayout.LayoutParams frameLayoutParams)
				return frameLayoutParams.FrameLayoutParamsMatchRectangle(arranged);
			// Non-frame params never match, so callers always replace them.
			return false;
			}
		}
	}
