/*
 * Converts between math coordinates and screen pixels for a GraphInfo, and pans or zooms its view.
 * The X mapping grows rightward from XMin at pixel 0. The Y mapping is flipped, so YMax sits at
 * pixel 0 and YMin at HeightOnScreen. The point converters call the per-axis converters, and the
 * Move methods shift both bounds of one axis by a share of its current span.
 */
using System;
using System.Drawing;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths {
    static class GraphInfoAdditions {

        /// <summary>
        /// Turns a screen-pixel vector into a math shift by scaling each component by span over
        /// pixels. The Y component keeps its sign, so a positive screen Y raises the math bounds.
        /// </summary>
        public static GraphInfo TranslatedInfo(this GraphInfo info, PointF vector) {
            double minX = info.XMin, maxX = info.XMax, minY = info.YMin, maxY = info.YMax;
            double deltaMathX = maxX - minX, deltaMathY = maxY - minY;
            float vectorX = vector.X, vectorY = vector.Y;
            float screenWidth = info.WidthOnScreen, screenHeight = info.HeightOnScreen;
            double dxPerScreenX = vectorX * deltaMathX / screenWidth;
            double dyPerScreenY = vectorY * deltaMathY / screenHeight;
            return info.TranslatedMath(dxPerScreenX, dyPerScreenY);
        }

        public static GraphInfo TranslatedMath(this GraphInfo info, double dx, double dy) {
            float screenWidth = info.WidthOnScreen, screenHeight = info.HeightOnScreen;
            double xMin = info.XMin + dx, yMin = info.YMin + dy,
                xMax = info.XMax + dx, yMax = info.YMax + dy;
            return new GraphInfo(widthOnScreen: screenWidth, heightOnScreen: screenHeight, xMin: xMin,
                xMax: xMax, yMin: yMin, yMax: yMax);
        }

        /// <summary>
        /// Shifts both Y bounds by the same amount, using only the minimal checks. With y in
        /// [-10,10] and proportion 0.05 the shift is 1, giving [-9,11]. MoveDown reuses this with a
        /// negated proportion.
        /// </summary>
        public static void MoveUp(this GraphInfo info, double screenProportion = GraphInfo.ScreenMoveProportion) {
            // yMax = max value on screen, yMin = min value on screen
            double yMax = info.YMax, yMin = info.YMin;
            double mathYHeight = (yMax - yMin);

            double mathMoveAmount = screenProportion * mathYHeight;
            info.SetYMaxWithMinimalCheck(value: yMax + mathMoveAmount);
            info.SetYMinWithMinimalCheck(value: yMin + mathMoveAmount);
        }


        public static void MoveRight(this GraphInfo info, double screenProportion = GraphInfo.ScreenMoveProportion) {
            double xMax = info.XMax, xMin = info.XMin;
            double mathXWidth = (xMax - xMin);

            double mathMoveAmount = screenProportion * mathXWidth;

            info.SetXMaxWithMinimalCheck(value: xMax + mathMoveAmount);
            info.SetXMinWithMinimalCheck(value: xMin + mathMoveAmount);
        }

        public static void MoveDown(this GraphInfo info, double screenProportion = GraphInfo.ScreenMoveProportion) {
            info.MoveUp(-screenProportion);
        }

        public static void MoveLeft(this GraphInfo info, double screenProportion = GraphInfo.ScreenMoveProportion) {
            info.MoveRight(screenProportion: -screenProportion);
        }


        public static void Zoom(this GraphInfo info, double ratio,
            GraphZoomMode mode) {
            // Any mode outside the three listed cases leaves the view unchanged.
            switch (mode) {
                case GraphZoomMode.X:
                    info.Zoom(xFactor: ratio, yFactor: 1.0);
                    break;
                case GraphZoomMode.Y:
                    info.Zoom(xFactor: 1.0, yFactor: ratio);
                    break;
                case GraphZoomMode.XAndY:
                    info.Zoom(xFactor: ratio, yFactor: ratio);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// The scale is computed in float. For width 200 and x in [-10,10] it is 10 pixels per
        /// unit, so math x 0 lands at pixel 100.
        /// </summary>
        public static float ToScreenX(this GraphInfo info, double mathX) {
            float width = info.WidthOnScreen;
            double xMin = info.XMin, xMax = info.XMax, deltaX = xMax - xMin;
            float msToSs = width / (float)deltaX; // Math to screen-space
            return (float)(mathX - xMin) * msToSs;
        }

        public static float ToScreenY(this GraphInfo info, double mathY) {
            float screenHeight = info.HeightOnScreen;           
            double yMin = info.YMin, yMax = info.YMax, deltaY = yMax - yMin;

            float msToSs = screenHeight / (float)deltaY;  // Math to screen-space
            // Measuring from YMax flips the axis, so larger math Y values land higher on the
            // screen.
            return (float)(yMax - mathY) * msToSs;
        }

        public static float ToScreenDX(this GraphInfo info, double mathDX) {
            float screenWidth = info.WidthOnScreen;           
            double deltaX = info.XMax - info.XMin;
            return (float)(mathDX * screenWidth / deltaX);
        }

        public static float ToScreenDY(this GraphInfo info, double mathDY) {
            float screenHeight = info.HeightOnScreen;           
            double deltaY = info.YMax - info.YMin;
            // Negated to match the flipped Y axis: a positive math height becomes an upward
            // (negative) screen move.
            return -(float)(mathDY * screenHeight / deltaY);
        }

        /// <summary>
        /// Inverse of ToScreenY: pixel 0 gives YMax and pixel HeightOnScreen gives YMin.
        /// </summary>
        public static double ToMathY(this GraphInfo info, float screenY) {
            float screenHeight = info.HeightOnScreen;
            double yMin = info.YMin, yMax = info.YMax, deltaY = yMax - yMin;
            double msToSs = screenHeight / (float)deltaY;  // Math to screen-space
            return yMax - screenY / msToSs;
        }

        public static double ToMathX(this GraphInfo info, float screenX) {
            double xMin = info.XMin, xMax = info.XMax, deltaX = xMax - xMin;
            double screenWidth = info.WidthOnScreen;
            double percentageAcrossScreen = screenX / screenWidth;
            return xMin + percentageAcrossScreen * deltaX;
        }

        public static double ToMathDX(this GraphInfo info, float screenDX) {
            return screenDX * info.XStep;
        }

        public static double ToMathDY(this GraphInfo info, float screenDY) {
            return screenDY * info.YStep;
        }

        public static PointF ToScreen(this GraphInfo info, PointD point) {
            double x = point.X, y = point.Y;
            float newX = info.ToScreenX(x);
            float newY = info.ToScreenY(y);
            return new PointF(newX, newY);
        }

        public static PointD ToMath(this GraphInfo info, PointF screenPoint) {
            float x = screenPoint.X, y = screenPoint.Y;
            double newX = info.ToMathX(x);
            double newY = info.ToMathY(y);
            return new PointD(newX, newY);
        }

        public static PointF ToScreenVector(this GraphInfo info, PointD vector) {
            double x = vector.X, y = vector.Y;
            float newX = info.ToScreenDX(x);
            float newY = info.ToScreenDY(y);
            return new PointF(newX, newY);
        }

        /// <summary>
        /// Unlike ToScreenDY, the Y component keeps its sign here.
        /// </summary>
        public static PointD ToMathVector(this GraphInfo info, PointF screenVector) {
            float screenWidth = info.WidthOnScreen, screenHeight = info.HeightOnScreen;
            double deltaX = info.XMax - info.XMin, deltaY = info.YMax - info.YMin;
            float x = screenVector.X, y = screenVector.Y;
            double mathX = x * deltaX / screenWidth;
            double mathY = y * deltaY / screenHeight;
            return new PointD(mathX, mathY);
        }

        /// <summary>
        /// Both edges count as on screen.
        /// </summary>
        public static bool XIsOnScreen(this GraphInfo info, float screenX) {
            // A point is said to be "on screen" if it is visible anywhere
            // on the visual screen
            return
                screenX >= 0.0f &&
                screenX <= info.WidthOnScreen;
        }

        public static bool MathXIsOnScreen(this GraphInfo info, double mathX) {
            float screenX = info.ToScreenX(mathX);
            return info.XIsOnScreen(screenX);
        }

        public static bool MathYIsOnScreen(this GraphInfo info, double mathY) {
            float screenY = info.ToScreenY(mathY);
            return info.YIsOnScreen(screenY);
        }


        public static bool YIsOnScreen(this GraphInfo info, float screenY) {
            return
                screenY >= 0.0f &&
                screenY <= info.HeightOnScreen;
        }



    }
}
