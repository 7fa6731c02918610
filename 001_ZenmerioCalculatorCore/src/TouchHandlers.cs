using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Contexts;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// A one-finger drag that is mostly vertical pans the graph. A mostly horizontal drag changes
	/// the number of integral rectangles, and two fingers zoom with x zoom disabled.
	/// </summary>
	internal class DefiniteIntegralGraphTouchHandler : GenericGraphTouchHandler
	{
		public DefiniteIntegralGraphDrawExtra IntegralDrawer { get; set; }

		public DefiniteIntegralGraphTouchHandler(DefiniteIntegralGraphDrawExtra extra)
		{
			IntegralDrawer = extra;
		}

		/// <summary>
		/// Handles the beginning of touches on a graph.
		/// </summary>
		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement element)
		{
			var mustHandle = base.TouchesBegan(locationsOfSortedTouches, out redraw, element);
			return mustHandle;
		}

		#region Touches Moved/Ended (shared code for 1 touch)

		/// <summary>
		/// Handles touches moving for a single touch.  TouchesMoved and TouchesEnded use this
		/// in common for their single-finger handling.
		/// </summary>
		private bool HandleSinglePointTouchesMovedOrEnded(List<PointF> locationOfTouchWrappedIntoList, IGraphElement graphElement, out bool redraw, bool force)
		{
			var p = locationOfTouchWrappedIntoList[0];
			var delta = p.Minus(TouchPoint);
			redraw = false;
			//Only significant single touch movements have an effect.
			if (delta.Length() > MinTouchDeltaForMove)
			{
				//Mostly vertical movement moves the graph; otherwise the number of rectangles is adjusted.
				if (Math.Abs(delta.Y) > Math.Abs(delta.X))
					redraw = MoveGraph(locationOfTouchWrappedIntoList, graphElement, force, false);
				else
				{

					var pointLeft = locationOfTouchWrappedIntoList[0];
					var rawDelta = pointLeft.Minus(TouchPoint);
					// Truncated to whole pixels before dividing so the count steps in integers.
					int fastDelta = (int)rawDelta.X;
					var xDelta = Math.Abs(fastDelta);
					DefiniteIntegralGraphDrawExtra integralDrawer = IntegralDrawer;
					// Pixels per rectangle step: the smaller of a tenth of the graph width and a
					// fixed screen distance. For example, a 400px width with a 60px distance gives
					// 40px, so an 85px drag gives 2.
					var divisor = (int)Math.Min(((IGetGraphSettings)graphElement).GetGraphSettings().GraphInfo.WidthOnScreen / 10.0f, ScreenAdditions.ScreenCM(Screen.MainScreen, GraphMode.DefiniteIntegrationMagicDistance, true));
					var deltaInRectCount = xDelta / divisor * Math.Sign(fastDelta);
					if (deltaInRectCount != 0) {
						// Positive steps above 1 are reduced by one, which damps fast rightward
						// drags. Negative steps are left unchanged.
						if (deltaInRectCount > 1)
							deltaInRectCount--;
						// The anchor moves only when a step is applied, so small drags build up
						// until they reach the divisor.
						TouchPoint = pointLeft;
						integralDrawer.AdjustNRects(deltaInRectCount);
						redraw = true;
						return true;
					}
				}
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Handles movement of touches on the graph.  0, 1, or 2 touches can appear in the 
		/// locationsOfSortedTouches list.  One touch moves the graph or adjusts the rectangles,
		/// two touches zoom the graph.
		/// </summary>
		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			redraw = false;
			//Don't allow actions on the graph once the gesture is frozen.
			if (!Frozen)
			{
				var count = locationsOfSortedTouches.Count;
				if (count == 1)
				{
					HandleSinglePointTouchesMovedOrEnded(locationsOfSortedTouches, graphElement, out redraw, false);
				}
				else if (count == 2)
				{
					redraw = ZoomGraph(locationsOfSortedTouches, graphElement, false, false);
				}
			}
			return true;
		}


		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			redraw = false;
			if (!Frozen)
			{
				var count = locationsOfSortedTouches.Count;
				PreviousTouchCount = count;
				if (count == 1)
				{
					HandleSinglePointTouchesMovedOrEnded(locationsOfSortedTouches, graphElement, out redraw, true);
				}
				else if (count == 2)
				{
					redraw = ZoomGraph(locationsOfSortedTouches, graphElement, true, false);
				}
				// Once Frozen is set, later moves in the same gesture are ignored until
				// TouchesBegan clears it.
				Frozen = true;
				TouchPoint = PointFAdditions.NaN;
				TouchDifferenceVector = PointFAdditions.NaN;
			}
			InterpretingTouches = false;
			return true;
		}
	}

	/// <summary>
	/// Contains the parts that all graph touch handlers should have in common.
	/// </summary>
	internal abstract class GenericGraphTouchHandler : IGraphTouchHandler
	{
		/// <summary>
		/// Tangent threshold for choosing the zoom axis. Pinch changes steeper than 2.3 zoom y
		/// only, shallower than 1/2.3 (about 0.43) zoom x only, and anything between zooms both.
		/// </summary>
		public const float ZoomTypeCoordRatio = 2.3f;

		public float MinTouchDeltaForMove { get; set; }

		protected PointF TouchPoint { get; set; }

		protected PointF TouchDifferenceVector { get; set; }

		protected bool Frozen;

		protected bool InterpretingTouches { get; set; }

		public bool IsInterpretingTouches()
		{
			return InterpretingTouches;
		}

		public int PreviousTouchCount { get; set; }

		public virtual bool TouchesBegan(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement element)
		{
			InterpretingTouches = true;
			var previousTouchCount = locationsOfSortedTouches.Count;
			PreviousTouchCount = previousTouchCount;
			Frozen = false;
			// One finger anchors pan. Two fingers record the finger separation for pinch zoom and
			// clear the pan anchor.
			if (previousTouchCount == 1)
			{
				TouchPoint = locationsOfSortedTouches[0];
			}
			else if (previousTouchCount == 2)
			{
				TouchPoint = PointFAdditions.NaN;
				var first = locationsOfSortedTouches[0];
				var difference = locationsOfSortedTouches[1].Minus(first);
				TouchDifferenceVector = difference;
			}
			redraw = false;
			return true;
		}

		public abstract bool TouchesMoved(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement);

		public void TouchesCancelled(List<PointF> locationsOfSortedTouches, out bool redraw)
		{
			InterpretingTouches = false;
			redraw = false;
		}

		public abstract bool TouchesEnded(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement);
		#region Shared Helpers

		protected bool ZoomGraph(List<PointF> twoSortedTouchLocations, IGraphElement graph, bool smallMoveOK, bool xZoomAllowed)
		{
			bool output = false;
			var graphSettings = ((IGetGraphSettings)graph).GetGraphSettings();
			if (twoSortedTouchLocations.Count == 2)
			{
				var p1 = twoSortedTouchLocations[0];
				var p2 = twoSortedTouchLocations[1];
				var differenceVector = (p2.Minus(p1));
				var previousDifferenceVector = TouchDifferenceVector;
				var graphInfo = ((IGetGraphInfo)graph).GetGraphInfo();
				var width = graphInfo.WidthOnScreen;
				var height = graphInfo.HeightOnScreen;
				var averageDimension = (width + height) / 2;
				if (averageDimension > 0)
				{
					// The pinch step unit grows with the view size. For example, an 800px average
					// gives 5 + 16 = 21px per unit.
					float fromCenterMinimalDelta = 5f + averageDimension * 0.02f;
					var length1 = previousDifferenceVector.Length();
					var length2 = differenceVector.Length();
					// Positive when the fingers move closer. Each full unit of change in
					// separation becomes one power of the zoom base.
					var deltaMagnitude = (length1 - length2) / fromCenterMinimalDelta;
					//Perform the actual zoom.
					if (smallMoveOK || Math.Abs(deltaMagnitude) > 1)
					{
						var differenceVectorDifference = differenceVector.Minus(previousDifferenceVector);
						// A change that is purely vertical takes the value 1000 so that it selects
						// y zoom without dividing by zero.
						var differenceTangent = (differenceVectorDifference.X == 0) ? 1000 : Math.Abs((differenceVectorDifference.Y) / (differenceVectorDifference.X));
						GraphZoomMode zoomMode;
						// When x and y share a scale, the mode is forced to X. The shared scale is
						// then restored through AdjustMaxYForSameScale.
						if (graphSettings.SameScaleXAndY)
						{
							zoomMode = GraphZoomMode.X;
						}
						else if (differenceTangent > ZoomTypeCoordRatio)
						{
							zoomMode = GraphZoomMode.Y;
						}
						else if (differenceTangent < 1 / ZoomTypeCoordRatio)
						{
							zoomMode = GraphZoomMode.X;
						}
						else
						{
							zoomMode = GraphZoomMode.XAndY;
						}
						if (!xZoomAllowed)
						{
							zoomMode = zoomMode.RemoveXZoom();//Remove x zooming.
						}
						// The zoom base shrinks on larger views. For an 800px average, 1.05 +
						// 30/800 = 1.0875 is raised to deltaMagnitude.
						var zoomingScale = (float)Math.Pow(1.05f + (30f / averageDimension), deltaMagnitude);
						var zoomScale = zoomingScale;
						graphInfo.Zoom(zoomScale, zoomMode);
						graphInfo.AdjustMaxYForSameScale(graphSettings.GetScaleAdjustmentMode());
						if (zoomMode != GraphZoomMode.None)
						{
							// The reference separation is updated only when a zoom applied, so
							// rejected small moves still count toward the next step.
							TouchDifferenceVector = differenceVector;
							output = true;
						}
					}
				}
			}
			return output;
		}

		/// <summary>
		/// Causes the graph to move automatically when assigned a graph and one PointF for the
		/// current location of a touch on the screen.
		/// </summary>
		protected bool MoveGraph(List<PointF> oneTouch, IGraphElement graph, bool smallMoveOK, bool xMoveOK)
		{
			bool output = false;
			var enclosingView = oneTouch[0];
			var saved = TouchPoint;
			// With no anchor (after a pinch or at the end of a gesture), the first move only sets
			// the anchor and does not pan.
			if (PointFAdditions.IsNaN(saved))
			{
				TouchPoint = enclosingView;
			}
			else
			{
				// When x movement is disabled, only vertical drag counts, both in the threshold
				// test and in the translation.
				var xOrY = 0.0f;
				if (xMoveOK)
				{
					xOrY = saved.X - enclosingView.X;
				}
				var deltaY = (saved.Y - enclosingView.Y);
				var deltaMagnitude = (xOrY * xOrY + deltaY * deltaY);
				var deltaMinMagnitude = MinTouchDeltaForMove; //Required movement in pixels to move the graph.
				var minMagnitudeSq = deltaMinMagnitude * deltaMinMagnitude;
				var isBigEnough = smallMoveOK || deltaMagnitude >= minMagnitudeSq;
				if (isBigEnough)
				{
					var graphInfo = ((IGetGraphInfo)graph).GetGraphInfo();
					var deltaPoint = new PointF(xOrY, deltaY);
					var distance = PointFAdditions.Length(deltaPoint);
					if (distance > 1)
					{
						// The y change is negated because screen y grows downward while math y
						// grows upward.
						var deltaPointInverted = new PointF(deltaPoint.X, -deltaPoint.Y);
						graphInfo.Translate(deltaPointInverted);
						TouchPoint = enclosingView;
						output = true;
					}
				}
			}
			return output;
		}

		#endregion

	}

	/// <summary>
	/// Lets the user move around on the graph, zooming and panning with their fingers.
	/// </summary>
	internal class GraphTouchHandler : GenericGraphTouchHandler
	{

		public GraphTouchHandler() : base()
		{
		}

		#region Touch Code

		/// <summary>
		/// Handles movement of touches on the graph.  0, 1, or 2 touches can appear in the 
		/// locationsOfSortedTouches list.  One touch moves the graph, two touches zoom it.
		/// </summary>
		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			redraw = false;
			//Don't allow actions on the graph once the gesture is frozen.
			if (!Frozen)
			{
				var count = locationsOfSortedTouches.Count;
				if (count == 1)
				{
					redraw = MoveGraph(locationsOfSortedTouches, graphElement, false, true);
				}
				else if (count == 2)
				{
					redraw = ZoomGraph(locationsOfSortedTouches, graphElement, false, true);
				}
			}
			return true;
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			redraw = false;
			if (!Frozen)
			{
				var count = locationsOfSortedTouches.Count;
				PreviousTouchCount = count;
				if (count == 1)
				{
					redraw = MoveGraph(locationsOfSortedTouches, graphElement, true, true);
				}
				else if (count == 2)
				{
					redraw = ZoomGraph(locationsOfSortedTouches, graphElement, true, true);
				}
				Frozen = true;
				TouchPoint = PointFAdditions.NaN;
				TouchDifferenceVector = PointFAdditions.NaN;
			}
			InterpretingTouches = false;
			return true;
		}

		#endregion

		public override string ToString()
		{
			return string.Format("[GraphTouchHandler: MinTouchDeltaForMove={0}, PreviousTouchCount={1}]", MinTouchDeltaForMove, PreviousTouchCount);
		}
	}

	/// <summary>
	/// Contains static methods for conveniently constructing graph touch handlers.
	/// </summary>
	internal static class GraphTouchHandlers
	{
		/// <summary>
		/// Returns a new GraphTouchHandler.  This class lets the user move around on the graph,
		/// zooming and panning with their fingers.
		/// </summary>
		/// <returns>The move and zoom.</returns>
		public static IGraphTouchHandler MoveAndZoom()
		{
			return new GraphTouchHandler();
		}

		public static DefiniteIntegralGraphTouchHandler DefiniteIntegral(DefiniteIntegralGraphDrawExtra extra)
		{
			return new DefiniteIntegralGraphTouchHandler(extra);
		}

		/// <summary>
		/// Returns a GraphTraceTouchHandler that will move a trace line, evaluating a C# function with the input
		/// x touch to control the trace line's position.
		/// </summary>
		public static GraphTraceTouchHandler Trace(Func<double, double> search, Action<ITraceableGraphElement, double> handler)
		{
			return new GraphTraceTouchHandler(search, handler);
		}

	}

	/// <summary>
	/// Moves a trace line along the graph following the user's finger.
	/// </summary>
	internal class GraphTraceTouchHandler : GenericGraphTouchHandler
	{
		private DateTime TouchesBeganTime { get; set; }

		private PointF TouchesBeganPoint { get; set; }

		private PointF LastTouchPoint { get; set; }

		private Func<double, double> _Search { get; set; }

		private Action<ITraceableGraphElement, double> _Handler { get; set; }

		public GraphTraceTouchHandler(Func<double, double> search, Action<ITraceableGraphElement, double> handler)
		{
			if (search == null)
			{
				search = x => x;
			}
			_Search = search;
			_Handler = handler;
		}

		private void HandleSearchTouches(List<PointF> locationsOfSortedTouches, IGraphElement graphElement)
		{
			if (locationsOfSortedTouches.Count == 1)
			{
				var search = _Search;
				var touch = locationsOfSortedTouches[0];
				LastTouchPoint = touch;
				float touchX = touch.X;
				var graphInfo = ((IGetGraphInfo)graphElement).GetGraphInfo();
				double touchMathX = graphInfo.ToMathX(touchX);
				double searchedX = search(touchMathX);
				float screenX;
				double mathX;
				// A NaN search result makes the trace fall back to the raw touch x.
				if (double.IsNaN(searchedX))
				{
					screenX = touchX;
					mathX = graphInfo.ToMathX(screenX);
				}
				else
				{
					mathX = searchedX;
					screenX = graphInfo.ToScreenX(mathX);
				}
				var traceable = graphElement as ITraceableGraphElement;
				// The handler runs only when the element is traceable and a handler exists.
				if (CommonDebug.ReturningNullCheck(traceable, _Handler))
				{
					_Handler(traceable, mathX);
				}
			}
		}

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			if (locationsOfSortedTouches.Count == 1)
			{
				TouchesBeganPoint = locationsOfSortedTouches[0];
			}
			HandleSearchTouches(locationsOfSortedTouches, graphElement);
			TouchesBeganTime = DateTime.Now;
			redraw = true;
			return true;
		}

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			HandleSearchTouches(locationsOfSortedTouches, graphElement);
			redraw = true;
			return true;
		}

		/// <summary>
		/// Lets the user type in the x value for the trace line.
		/// </summary>
		public void HandleTopLeftCornerTap(IGraphElement graphElement)
		{
			var castGraphElement = graphElement as GraphElement;
			if (CommonDebug.ReturningNullCheck(castGraphElement))
			{
				castGraphElement.ShowDoubleInputModal("Enter x:", (GraphScreenContext gc, double x) =>
				{
					var element = gc.GetGraphElement();
					element?.SetupTraceLine(x);
					element?.Invalidate(InvalidationType.All);
				}, () => castGraphElement.RemoveModalChild());
			}
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graphElement)
		{
			bool handledTap = false;
			redraw = true;
			// A tap is under 300 ms, starts within 2.5 cm of the top-left corner, and ends within
			// 1.5 px of its start. It opens x entry instead of moving the trace.
			if (DateTimeAdditions.MillisecondsBeforeNow(TouchesBeganTime) < 300)
			{
				float cm = Screen.MainScreen.ScreenCM();
				var beganPoint = TouchesBeganPoint;
				if (beganPoint.X < 2.5 * cm && beganPoint.Y < 2.5 * cm)
				{
					// With no touches left in the list, the last point seen in a move is used as
					// the end point.
					var endPoint = locationsOfSortedTouches.Count == 0 ? LastTouchPoint : locationsOfSortedTouches[0];
					if (PointFAdditions.Distance(endPoint, beganPoint) < 1.5)
					{
						HandleTopLeftCornerTap(graphElement);
						handledTap = true;
						redraw = false;
					}
				}
			}
			if (!handledTap)
			{
				HandleSearchTouches(locationsOfSortedTouches, graphElement);
				redraw = true;
			}
			return true;
		}
	}

	/// <summary>
	/// Named utility methods for a GraphZoomMode object.
	/// </summary>
	public static class GraphZoomModeAdditions
	{
		public static GraphZoomMode RemoveXZoom(this GraphZoomMode mode)
		{
			if (mode == GraphZoomMode.X)
			{
				return GraphZoomMode.None;
			}
			return ((mode == GraphZoomMode.XAndY) ? GraphZoomMode.Y : mode);
		}
	}
}
