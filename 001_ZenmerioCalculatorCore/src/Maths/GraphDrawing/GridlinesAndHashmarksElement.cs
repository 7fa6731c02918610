using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphing;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	public abstract partial class GridlinesAndHashmarksElement : GraphInfoElement, IGridlinesAndHashmarks
	{
		public GridlinesAndHashmarksElement(IElement parent, IGetWindowModel getStore, Func<GraphSettings> gs, GraphInfo info, double maxHashmarks)
			: base(parent, getStore, gs, info)
		{
			MaxHashmarks = maxHashmarks;
		}

		public double MaxHashmarks { get; set; }

		/// <summary>
		/// The gridline spacing to draw with; a quick draw may choose a sparser one.
		/// </summary>
		public abstract GridlineSpacing GridlinesTypeForDrawType(bool quickDraw);
		/// <summary>
		/// Screen size is only known at measure time, so the graph info is updated here and the y
		/// range adjusted before the base measure runs.
		/// </summary>
		public override SizeF DoMeasure(SizeF available)
		{
			GraphInfo info = GraphInfo;
			float width = available.Width;
			float height = available.Height;

			// A zero or negative size leaves the previous screen size and range untouched.
			if (width > 0 && height > 0)
			{
				//We can't compute anything useful in the constructor.
				info.WidthOnScreen = width;
				info.HeightOnScreen = height;
				ScaleAdjustmentMode mode = GetScaleAdjustmentMode();
				info.AdjustMaxYForSameScale(mode);
			}

			return base.DoMeasure(available);
		}

		public override bool GetCanDraw()
		{
			return true;
		}

		public GraphBackgroundType BackgroundType
		{
			get
			{
				return GetGraphSettings().BackgroundType;
			}
		}

		public GridlineSpacing GridlinesType
		{
			get
			{
				return GetGraphSettings().GridlinesType;
			}
		}

		public Color GetHashmarkLabelColor()
		{
			// On platforms that mishandle pure black or white text drawn after graphics, the label
			// colour is nudged one step off black or white.
			bool isShittyDrawer = WJOperatingSystem.Current.IsUnhappyDrawingBlackAndWhiteTextAfterGraphics();
			bool isBlackBack = BackgroundType == GraphBackgroundType.Black;

			Color fore;
			if (isShittyDrawer)
			{
				fore = isBlackBack ? Color.FromArgb(255, 254, 255, 255) : Color.FromArgb(255, 1, 0, 0);
			}
			else
			{
				fore = GetAxesColor();
			}

			return fore;
		}

		public override Color GetBackgroundColor()
		{
			return BackgroundType.SuggestedBackgroundColor();
		}

		/// <summary>
		/// Number of gridlines per hashmark, depending on the gridline spacing and the hashmark type.
		/// </summary>
		/// <returns>0 for none, 1 for sparse, otherwise the number of full gridlines per hashmark.</returns>
		public int GridlinesPerHashmark(int input125, bool isQuickDraw, HashmarkType markType)
		{
			// The mod-3 remainder picks the place in the 1-2-5 step cycle, and ModulusPositive
			// keeps it in 0..2 for negative input too.
			int thingMod3 = input125.ModulusPositive(3);
			GridlineSpacing spacing = GridlinesTypeForDrawType(isQuickDraw);
			int gridlinesPerHashmark = 0;

			if (spacing == GridlineSpacing.None)
			{
				gridlinesPerHashmark = 0;
			}
			else if (spacing == GridlineSpacing.Far)
			{
				gridlinesPerHashmark = 1;
			}
			else //Full hashmarks
			{
				switch (markType)
				{
				// Remainder 1 gives 4 gridlines per hashmark; remainders 0 and 2 give 5.
				case HashmarkType.Default:
					//4 if the distance 4k vs 3n avoids zero, 5 if the distance 4k vs 3n has zero between.
					if (thingMod3 == 1)
					{
						gridlinesPerHashmark = 4;
					}
					else
					{
						gridlinesPerHashmark = 5;
					}
					break;
				case HashmarkType.Trig:
					// Rounding down means input -1 gives -1 here while 0 gives 0, so only the
					// cycle just below zero takes the 3 or 6 branches.
					int div3Round = input125.DivideRoundDown(3);
					switch (thingMod3)
					{
					case 0:
						if (div3Round == -1)
						{
							gridlinesPerHashmark = 3;
						}
						else
						{
							gridlinesPerHashmark = 6;
						}
						break;
					case 1:
						if (div3Round == -1)
						{
							gridlinesPerHashmark = 3;
						}
						else
						{
							gridlinesPerHashmark = 6;
						}
						break;
					case 2:
						if (div3Round == -1)
						{
							gridlinesPerHashmark = 6;
						}
						else
						{
							gridlinesPerHashmark = 5;
						}
						break;
					// Unreachable while the remainder stays in 0..2.
					default:
						throw new SomethingIsWrongException();
					}
					break;

				default:
					throw new SomethingIsWrongException();
				}

			}

			return gridlinesPerHashmark;
		}

		public Color GetAxesColor()
		{
			return BackgroundType.SuggestedForegroundColor();
		}

		/// <summary>
		/// Alpha (transparency).  20.4 times the ratio of axis stroke width to gridline stroke width,
		/// increased by a quarter for each step of line importance, and at most 255.
		/// </summary>
		/// <param name="lineImportance">Zero for most transparent lines, 1 for next most, etc.</param>
		/// <returns></returns>
		public int GridlineAlpha(int lineImportance)
		{
			GraphSettings gs = GetGraphSettings();
			float axisWidth = gs.AxisStrokeWidth;
			float gridWidth = (gs.GridLineStrokeWidth);
			// A gridline stroke width of zero gives an infinite ratio, which the clamp below does
			// not catch before the int conversion.
			float strokeRatio = (axisWidth / gridWidth);
			// Example: axis 2 and grid 1 give 20.4 * 2 = 40.8, rounded to 41.
			int returnMe = (20.4f * strokeRatio).RoundToInt();
			// Integer division: importance 1 adds 41 / 4 = 10, giving 51; importance 2 adds 20,
			// giving 61.
			returnMe = returnMe + ((returnMe * lineImportance) / 4);
			if (returnMe > 255)
			{
				returnMe = 255;
			}
			return returnMe;
		}

		/// <summary>
		/// Line color.  Alpha depends on line importance, where zero is least important.
		/// </summary>
		/// <param name="darkness"></param>
		/// <returns></returns>
		public Color GetGridlineColor(int darkness)
		{
			Color fore = BackgroundType.SuggestedForegroundColor();
			return Color.FromArgb(GridlineAlpha(darkness), fore);
		}

		public Color GetHashmarkColor()
		{
			return GetAxesColor();
		}

		/// <summary>
		/// Geometric mean of a fixed physical length and a fraction of the shorter side, scaled by
		/// the line width factor clamped to 0.25..7. Example: inch 160 gives 9.6, side 400 gives 6,
		/// factor 1 gives sqrt(57.6), about 7.6, rounded.
		/// </summary>
		public float GetHashmarkLength()
		{
			float inch = Screen.MainScreen.ScreenInch;
			float gMul = 0.06f;
			float xLength = gMul * inch;
			GraphInfo info = GraphInfo;
			float width = info.WidthOnScreen;
			float height = info.HeightOnScreen;
			float minLength = Math.Min(width, height);
			float yMul = 0.015f;
			float yLength = yMul * minLength;
			float lineWidthScaleFactor = info.LineWidthScaleFactor;
			float rawSqrt = (float)Math.Sqrt(xLength * yLength * lineWidthScaleFactor.RestrictToRange(0.25f, 7));
			return rawSqrt.RoundToFloat();
		}
	}
}
