/*
 * Holds a graph's visible math rectangle (XMin..XMax, YMin..YMax) together with the pixel size of
 * the screen it is drawn on. The full property setters check each new bound against the stored
 * opposite bound through GraphBoundsSetter, so the min of an axis must be stored before its max is
 * set. The SetXxxWithMinimalCheck methods check a single value alone. Zooming and translating
 * build a fresh GraphInfo and copy its values back into this one, so every change passes through
 * the constructor's order of checks.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Debugging;
using System;

using System.Drawing;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths
{
	public class GraphInfo :
		IGraphBounds,
		IDebugString
	{

		/// <summary>
		/// Default fraction of the visible height or width that the Move extension methods shift
		/// the view by.
		/// </summary>
		public const double ScreenMoveProportion = 0.05;




		double _XMin;
		public double XMin
		{
			get
			{
				return _XMin;
			}
			set
			{
				// The new min is checked against the max as it is stored now, so changing both
				// bounds through the full setters can depend on which one is set first.
				double currentXMax = this.XMax;
				_XMin = GraphBoundsSetter.MinWithFullCheck(value, max: currentXMax);
			}
		}


		double _XMax;
		public double XMax
		{
			get
			{
				return _XMax;
			}
			set
			{
				
				double currentXMin = XMin;
				_XMax = GraphBoundsSetter.MaxWithFullCheck(currentXMin, value);
			}
		}



		double _YMin;
		public double YMin
		{
			get
			{
				return _YMin;
			}
			set
			{
				double currentYMax = this.YMax;
				_YMin = GraphBoundsSetter.MinWithFullCheck(value, currentYMax);
			}
		}


		double _YMax;
		public double YMax
		{
			get
			{
				return _YMax;
			}
			set
			{
				
				double currentYMin = this.YMin;
				_YMax = GraphBoundsSetter.MaxWithFullCheck(currentYMin, value);
			}
		}

		public double YMid()
		{
			return (YMin + YMax) / 2;
		}

		/// <summary>
		/// Stores the value after only the single-value check from GraphBoundsSetter, with no
		/// comparison to XMax, and returns what was actually stored.
		/// </summary>
		public double SetXMinWithMinimalCheck(double value)
		{
			this._XMin = GraphBoundsSetter.MinWithMinimalCheck(value);
			return _XMin;
		}

		public double SetXMaxWithMinimalCheck(double value)
		{
			this._XMax = GraphBoundsSetter.MaxWithMinimalCheck(value);
			return _XMax;
		}

		public double SetYMinWithMinimalCheck(double value)
		{
			this._YMin = GraphBoundsSetter.MinWithMinimalCheck(value);
			return _YMin;
		}

		public double SetYMaxWithMinimalCheck(double value)
		{
			this._YMax = GraphBoundsSetter.MaxWithMinimalCheck(value);
			return _YMax;
		}

		public float FontScaleFactor { get; set; } = 1.0f;
		public float LineWidthScaleFactor { get; set; } = 1.0f;

		public float WidthOnScreen { get; set; }

		public float HeightOnScreen { get; set; }

		public GraphInfo(float widthOnScreen, float heightOnScreen, double xMin, double xMax, double yMin, double yMax)
		{
			WidthOnScreen = widthOnScreen;
			HeightOnScreen = heightOnScreen;
			// The min is stored first with the minimal check so that the full XMax setter that
			// follows has a real XMin to check against; the Y axis uses the same order.
			this.SetXMinWithMinimalCheck(xMin);
			this.XMax = xMax;
			this.SetYMinWithMinimalCheck(yMin);
			this.YMax = yMax;
		}

		public GraphInfo(float widthOnScreen, float heightOnScreen, RectangleD rect) :
			this(
				widthOnScreen: widthOnScreen, 
				heightOnScreen: heightOnScreen, 
				xMin: rect.X, 
				xMax: rect.XMax, 
				yMin: rect.Y, 
				yMax: rect.YMax
				
				)
		{

		}

		/// <summary>
		/// Copies the screen size and the four bounds, in the same min-then-max order as the
		/// constructor. FontScaleFactor and LineWidthScaleFactor are not copied, so the copy
		/// constructor leaves them at 1.0.
		/// </summary>
		public void CopyPropertiesFromGraphInfo(GraphInfo otherInfo)
		{
			WidthOnScreen = otherInfo.WidthOnScreen;
			HeightOnScreen = otherInfo.HeightOnScreen;
			double otherXMin = otherInfo.XMin, otherXMax = otherInfo.XMax, otherYMin = otherInfo.YMin, otherYMax = otherInfo.YMax;
			this.SetXMinWithMinimalCheck(otherXMin);
			this.XMax = otherXMax;
			this.SetYMinWithMinimalCheck(otherYMin);
			this.YMax = otherYMax;
		}

		/// <summary>
		/// Writes the fields directly, so no bound checks run and the screen size is left as it is.
		/// </summary>
		public void ResetBounds()
		{
			this._XMin = -10;
			this._YMin = -10;
			this._XMax = 10;
			this._YMax = 10;
		}

		public GraphInfo(GraphInfo otherInfo)
		{
			CopyPropertiesFromGraphInfo(otherInfo);
		}

		public RectangleF GraphScreenFrame
		{
			get
			{
				float width = WidthOnScreen, height = HeightOnScreen;
				return new RectangleF(0, 0,width,height);
			}
		}

		public RectangleD CoordSpaceFrame
		{
			get
			{
				double x = XMin, xMax = XMax, yMin = YMin, yMax = YMax;
				return RectangleD.FromCoords(x, yMin, xMax, yMax);
			}
			// Each bound goes through the minimal check only, so no min is compared to its max
			// here.
			set
			{

				double x = value.X;
				double yMin = value.Y;

				double xMax = value.Right;
				double yMax = value.YMax;
				this.SetXMinWithMinimalCheck(x);
				this.SetXMaxWithMinimalCheck(xMax);
				this.SetYMinWithMinimalCheck(yMin);
				this.SetYMaxWithMinimalCheck(yMax);
			}
		}


		/// <summary>
		/// Derives the math bounds from two screen points whose math values are known, assuming a
		/// linear map on each axis. With width 100, screen x 0 at math -5 and screen x 100 at math
		/// 5, each pixel is 0.1, so x runs from -5 to 5. Screen Y usually grows downward, which
		/// makes the Y slope negative: screen y 0 at 5 and screen y 100 at -5 gives mathYMin=5 and
		/// mathYMax=-5, which the Min/Max step swaps into -5..5.
		/// </summary>
		public GraphInfo(float widthOnScreen, float heightOnScreen,
			float screenX1, float screenY1, double mathX1, double mathY1,
			float screenX2, float screenY2, double mathX2, double mathY2)
		{
			WidthOnScreen = widthOnScreen;
			HeightOnScreen = heightOnScreen;

			float deltaScreenX = screenX2 - screenX1, deltaScreenY = screenY2 - screenY1;
			double deltaMathX = mathX2 - mathX1, deltaMathY = mathY2 - mathY1;

			double dxPerScreenX = deltaMathX / deltaScreenX,
				dyPerScreenY = deltaMathY / deltaScreenY;

			double mathXMin = mathX1 - screenX1 * dxPerScreenX;

			double mathYMin = mathY1 - screenY1 * dyPerScreenY;

			double mathXMax = mathX1 + (widthOnScreen - screenX1) * dxPerScreenX;
			double mathYMax = mathY1 + (heightOnScreen - screenY1) * dyPerScreenY;

			double minX = Math.Min(mathXMin, mathXMax);
			double maxX = Math.Max(mathXMin, mathXMax);
			double minY = Math.Min(mathYMin, mathYMax);
			double maxY = Math.Max(mathYMin, mathYMax);

			// The mins are written straight to the fields so that the full XMax and YMax setters
			// can check against them.
			this._XMin = minX;
			this.XMax = maxX;
			this._YMin = minY;
			this.YMax = maxY;

		}

		/// <summary>
		/// Distance from the origin to the nearest point of the visible rectangle. An axis whose
		/// range straddles zero contributes 0. For x in [-2,3] and y in [1,4] the result is
		/// sqrt(0+1)=1.
		/// </summary>
		public double MinR
		{
			get
			{
				double minX = XMin, minY = YMin, maxX = XMax, maxY = YMax;
				double minXVal, minYVal;
				if (minX < 0.0 && maxX > 0.0)
				{
					minXVal = 0.0;
				} else
				{
					minXVal = Math.Min(Math.Abs(minX), Math.Abs(maxX));
				}
				if (minY < 0.0 && maxY > 0.0)
				{
					minYVal = 0.0;
				} else
				{
					minYVal = Math.Min(Math.Abs(minY), Math.Abs(maxY));
				}

				double rSquared = minXVal * minXVal + minYVal * minYVal;

				return Math.Sqrt(rSquared);
			}
		}

		/// <summary>
		/// Distance from the origin to the farthest corner. For x in [-2,3] and y in [1,4] the
		/// result is sqrt(9+16)=5.
		/// </summary>
		public double MaxR
		{
			get
			{
				double minX = XMin, minY = YMin, maxX = XMax, maxY = YMax;

				double maxXVal = Math.Max(Math.Abs(minX), Math.Abs(maxX));
				double maxYVal = Math.Max(Math.Abs(minY), Math.Abs(maxY));

				double rSquared = maxXVal * maxXVal + maxYVal * maxYVal;

				return Math.Sqrt(rSquared);
			}
		}

        public RectangleF RectangleForCircleAroundOriginWithRadius(double radius) {
            // The math point (-radius, radius) is the upper-left corner of the circle's bounding
            // square. ToScreenDY negates the -2*radius height, so the screen size comes out
            // positive.
            var topRight = new PointD(-radius, radius);
           var vector = new PointD(2*radius, -2*radius);
            var location = this.ToScreen(topRight);
            var size = this.ToScreenVector(vector);
            return new RectangleF(location.X, location.Y, size.X, size.Y);
        }

        /// <summary>
        /// Scales each half-range about the centre by the factor GraphBoundsSetter allows. With x
        /// in [0,10] and factor 0.5, the centre is 5 and the half-width 2.5, giving [2.5,7.5]. A
        /// factor above 1 widens the view.
        /// </summary>
        public GraphInfo ZoomedInfo(double requestedXFactor, double requestedYFactor)
		{
			double initialXMin = XMin, initialYMin = YMin, initialXMax = XMax, initialYMax = YMax;
			double xFactor = GraphBoundsSetter.ActualZoomFactor(requestedXFactor, initialXMin, initialXMax),
				yFactor = GraphBoundsSetter.ActualZoomFactor(requestedYFactor, initialYMin, initialYMax);
			float width = WidthOnScreen, height = HeightOnScreen;

			double xCenter = (initialXMin + initialXMax) / 2, yCenter = (initialYMin + initialYMax) / 2;
			double xHalfWidth = (initialXMax - xCenter) * (xFactor),
				yHalfWidth = (initialYMax - yCenter) * (yFactor);

			double newXMin = xCenter - xHalfWidth,
				newXMax = xCenter + xHalfWidth,
				newYMin = yCenter - yHalfWidth,
				newYMax = yCenter + yHalfWidth;

			return new GraphInfo(width, height, newXMin, newXMax, newYMin, newYMax);
		}

		public void Zoom(double xFactor, double yFactor)
		{
			GraphInfo result = ZoomedInfo(xFactor, yFactor);
			CopyPropertiesFromGraphInfo(result);
		}

		public void TranslateMath(double dx, double dy)
		{
			GraphInfo value = this.TranslatedMath(dx, dy);
			CopyPropertiesFromGraphInfo(value);
		}



		public void Translate(PointF vector)
		{
			GraphInfo info = this.TranslatedInfo(vector);
			CopyPropertiesFromGraphInfo(info);
		}

		public void AdjustMaxYForSameScale(ScaleAdjustmentMode mode)
		{
			mode.AdjustForSameScale(this);
		}

		/// <summary>
		/// Widens the axis with fewer math units per pixel until both axes match, keeping the math
		/// value under the fixed screen point in place. With a 100x50 screen, x in [0,10] (0.1 per
		/// pixel) and y in [0,10] (0.2 per pixel), the else branch runs with factor 2.
		/// fixedScreenX=50 gives a fraction of 0.5 and an extra 10 units, so x becomes [-5,15].
		/// Equal scales also take the else branch with factor 1 and leave the bounds unchanged.
		/// </summary>
		public GraphInfo GraphInfoWithEqualXAndYScales(float fixedScreenX, float fixedScreenY)
		{
			GraphInfo resultInfo = null;
			double mathXMin = XMin, mathYMin = YMin, mathXMax = XMax, mathYMax = YMax;
			double deltaMathX = mathXMax - mathXMin, deltaMathY = mathYMax - mathYMin;
			float screenWidth = WidthOnScreen;
			float screenHeight = HeightOnScreen;
			double dXPerScreenX = deltaMathX / screenWidth,
				dYPerScreenY = deltaMathY / screenHeight;

			if (dXPerScreenX > dYPerScreenY)
			{
				double factor = dXPerScreenX / dYPerScreenY; // > 1.0
																  // We'll have the math value of Y increase:
				float fakeScreenY = 1f - fixedScreenY / screenHeight;
				double mathYDelta = deltaMathY * factor;

				double leftOverDeltaY = mathYDelta - deltaMathY;
				double mathYMinNew = mathYMin - fakeScreenY * leftOverDeltaY;
				double mathYMaxNew = mathYMax + ((1f - fakeScreenY) * leftOverDeltaY);

				resultInfo = new GraphInfo(screenWidth, screenHeight,
					 mathXMin, mathXMax, mathYMinNew, mathYMaxNew);

			}
			else
			{ // dYPerScreenY > dXPerScreenX
				double factor = dYPerScreenY / dXPerScreenX; // > 1.0
				float fakeScreenX = fixedScreenX / screenWidth;
				double mathXDelta = deltaMathX * factor;

				double leftOverDeltaX = mathXDelta - deltaMathX;
				double mathXMinNew = mathXMin - fakeScreenX * leftOverDeltaX;
				double mathXMaxNew = mathXMax + ((1f - fakeScreenX) * leftOverDeltaX);

				resultInfo = new GraphInfo(screenWidth, screenHeight,
					mathXMinNew, mathXMaxNew, mathYMin, mathYMax);
			}

			return resultInfo;
		}

		/// <summary>
		/// Math units covered by one horizontal pixel; ToMathDX relies on it.
		/// </summary>
		public double XStep
		{
			get
			{
				double minX = this.XMin, maxX = this.XMax, deltaX = maxX - minX;
				float screenWidth = WidthOnScreen;
				double xStep = deltaX / screenWidth;

				return xStep;
			}
		}

		public double YStep
		{
			get
			{
				double minY = this.YMin, maxY = this.YMax, deltaY = maxY - minY;
				float screenHeight = HeightOnScreen;
				double yStep = deltaY / screenHeight;

				return yStep;
			}
		}

		public double MaxAbsValueOfAnyCoordOnScreen
		{
			get
			{
				return
					DoubleAdditions.Max(new[] {
					   	Math.Abs(this.XMin),
						Math.Abs(this.YMin),
						Math.Abs(this.XMax),
						Math.Abs(this.YMax)
					});
			}
		}

		public override string ToString()
		{
			string debugName = ObjectNamer.NameForObject(this);
			return $"[{debugName} : Width={WidthOnScreen}, Height={HeightOnScreen}]";
		}

		

        public string ToDebugString()
        {
            return this.ToString();
        }
	}
}
