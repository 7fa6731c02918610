using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    /// <summary>
    /// Draws a grid through a GridDrawer and, when it has a tap context, turns single-finger taps
    /// into cell coordinates.
    /// </summary>
    public abstract class GridElement<TData> : Element, ITappableGrid
    {




        public abstract GridDrawer<TData> CreateDrawer(List<List<TData>> data);


        public GridElement(List<List<TData>> data, ITappableGrid tappableContext = null)
        {

            // CreateDrawer is an abstract method called from the constructor, so an override runs
            // before the subclass's own constructor body and must not depend on its fields.
            Drawer = CreateDrawer(data);
			SetupTappability(tappableContext);

        }

        public GridDrawer<TData> Drawer { get; set; }

        public List<List<TData>> Data
        {
            get
            {
                var drawer = Drawer;
                var result = drawer.Data;
                return result;
            }

            set
            {
                Drawer.Data = value;
            }
        }



        public override SizeL DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var drawer = Drawer;
            var result = drawer.DoUnadjustedMeasure(internalAvailable);
            return result;
        }





        public virtual int NRows
        {
            get
            {
                var drawer = Drawer;
                var result = drawer.NRows;
                return result;
            }
        }

		public bool UpdateAllData(List<List<TData>> allData, InvalidationType invalidateIfChanged)
		{
			// The same list instance counts as unchanged, even if its contents were edited in
			// place; pass a new list to force an update.
			if (object.ReferenceEquals(allData, Data))
				return false;
			Data = allData;
			this.InvalidateIf(invalidateIfChanged.ShouldInvalidate);
			return true;
		}

		/// <summary>
		/// Updates a datum and invalidates if necessary.  Returns true if datum was changed.
		/// </summary>
		public bool UpdateDatum(Point columnAndRow, TData datum, bool invalidateIfChanged)
        {

			// The drawer decides whether the datum changed; the element is invalidated only when
			// it changed and invalidation was asked for.
			bool result = Drawer.UpdateDatum(columnAndRow, datum, invalidateIfChanged);
            if (result && invalidateIfChanged)
                Invalidate();

            return result;

        }


        /// <summary>
        /// returns the frame of the (column,row) cell in it's own coordinate system
        /// </summary>
        /// <returns>The (column,row) cell.</returns>
        /// <param name="columnAndRow">Column and row.</param>
        public RectangleF FrameForCell(Point columnAndRow)
        {
            var drawer = Drawer;
            var result = drawer.FrameForCell(columnAndRow);
            return result;
        }

        public int RowForScreenY(float screenY)
        {
            var drawer = Drawer;
            var result = drawer.RowForScreenY(screenY);
            return result;
        }

        public int ColumnForScreenX(float screenX)
        {
            var drawer = Drawer;
            var result = drawer.ColumnForScreenX(screenX);
            return result;
        }

        public virtual void SetAllFont(PCLFont font)
        {
            Drawer.SetAllFont(font);
        }

        /// <summary>
        /// amount of horizontal padding between cells
        /// </summary>
        /// <value>The cell padding x.</value>
        public int CellPaddingX
        {
            get
            {
                return Drawer.CellPaddingX;
            }

            set
            {
                Drawer.CellPaddingX = value;
            }
        }

        public int CellPaddingY
        {
            get
            {
                return Drawer.CellPaddingY;
            }

            set
            {
                Drawer.CellPaddingY = value;
            }

        }

        public override void Draw(GraphicsContext g)
        {
            
            base.Draw(g);

            var internalSize = this.InternalArrangedSize();
            var Frame = internalSize.ToRectangleF();
            var drawer = Drawer;

            drawer.Draw(g, Frame);
        }

		public override void ClearAllCaches()
		{
			base.ClearAllCaches();
			Drawer.ClearAllCaches();
		}





        #region ITappable 

        /// <summary>
        /// Held weakly so the grid does not keep its tap context alive; once the context is
        /// collected the grid stops being tappable.
        /// </summary>
        public WeakReference<ITappableGrid> ContextReference { get; set; }

        public ITappableGrid GetContext()
        {
            ITappableGrid result = null;
            var reference = ContextReference;
            if (reference != null)
            {
                result = reference.TryGetTarget();
            }
            return result;
        }



        public PointF? LastTouchPoint { get; set; }

		public PointF? TouchesBeganPoint { get; set; }

        /// <summary>
        /// Handles gestures like taps and presses.
        /// </summary>
        /// <returns>true if gesture was handled</returns>
        /// <param name="locationsOfSortedTouches">locations of touches.  Array is sorted.</param>
        public bool HandleTouches(List<PointF> locationsOfSortedTouches)
        {
			// Only a single touch is recorded; touches with several fingers leave LastTouchPoint
			// as it was.
			bool result = false;

            if (locationsOfSortedTouches.Count == 1)
            {
                var location = locationsOfSortedTouches[0];
                LastTouchPoint = location;
                result = true;
            }

            return result;
        }

		public float TapMaxDelta { get; set; }

        /// <summary>
        /// Returns true if this has a context.
        /// </summary>
        /// <returns><c>true</c>, if tappable, <c>false</c> otherwise.</returns>
        public bool IsTappable()
        {
            var reference = ContextReference;
            if (reference != null)
            {
                var target = reference.TryGetTarget();
                if (target != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When a context exists, touches are claimed even for several fingers, but only a single
        /// touch sets the start point.
        /// </summary>
        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
			bool result = false;

            if (IsTappable())
            {
                result = true;
                HandleTouches(locationsOfSortedTouches);

                var isSingleTouch = locationsOfSortedTouches.Count == 1;

                if (isSingleTouch)
                {
                    TouchesBeganPoint = locationsOfSortedTouches[0];

                }

            }

            return result;

        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
			bool result = IsTappable();

            if (result)
            {
                HandleTouches(locationsOfSortedTouches);
            }

            return result;
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
			bool result = IsTappable();

            if (result)
            {
                var lastPoint = LastTouchPoint;
                var beginPoint = TouchesBeganPoint;
                // A tap needs both a start point and a last point; a tap whose movement is no more
                // than TapMaxDelta is passed on, anything farther counts as a drag and is ignored.
                if (lastPoint != null && beginPoint != null)
                {
                    var lastTouchPoint = lastPoint.Value;
                    var touchesBeganPoint = beginPoint.Value;
                    var delta = touchesBeganPoint.Distance(lastTouchPoint);
                    var maxDelta = TapMaxDelta;

                    if (delta <= maxDelta)
                    {

                        var row = RowForScreenY(lastTouchPoint.Y);
                        var column = ColumnForScreenX(lastTouchPoint.X);

                        // Point is built as (column, row) here, unlike FirstEditingEntry, which
                        // builds (row, column).
                        var columnAndRow = new Point(column, row);

                        CellTapped(columnAndRow);
                    }

                }

            }

            return result;
        }

        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            base.TouchesCancelled(locationsOfSortedTouches);
        }

        /// <summary>
        /// passes the tapped cell on to the context, if there is one.
        /// </summary>
        /// <param name="columnAndRow">Column and row.</param>
        public void CellTapped(Point columnAndRow)
        {
            var context = GetContext();

            if (context != null)
            {
                context.CellTapped(columnAndRow);
            }
        }

        public void SetupTappability(ITappableGrid context)
        {
            if (context == null)
			{
                ContextReference = null;
			}
            else
            {
                ContextReference = new WeakReference<ITappableGrid>(context);
				// A tap may drift up to one screen centimetre; without a context TapMaxDelta keeps
				// its earlier value.
				TapMaxDelta = Screen.MainScreen.ScreenCM(1);
			}

        }
        #endregion

    }

    public abstract class ColumnMajorGridElement<TData> : GridElement<TData>
    {
        public ColumnMajorGridElement(List<List<TData>> data, ITappableGrid context) : base(data, context)
        {
        }
    }

    public class ColumnMajorTextGridElement : ColumnMajorGridElement<string>
    {

        public ColumnMajorTextGridElement(List<List<string>> textColumns, ITappableGrid context) : base(textColumns, context)
        {
        }

        public override GridDrawer<string> CreateDrawer(List<List<string>> data)
        {
            return new ColumnMajorTextGridDrawer(data);
        }

        public ColumnMajorTextGridDrawer GetColumnMajorTextGridDrawer()
        {
            var result = Drawer as ColumnMajorTextGridDrawer;
            return result;
        }
    }

    public class RowMajorTextGridElement : RowMajorGridElement<AttributedString>
    {
        public RowMajorTextGridElement(List<List<AttributedString>> textRows, ITappableGrid context): base(textRows, context)
        {
        }

        public override GridDrawer<AttributedString> CreateDrawer(List<List<AttributedString>> data)
        {
            GridDrawer<AttributedString> result = new RowMajorTextGridDrawer(data);
            return result;
        }
        public RowMajorTextGridDrawer GetRowMajorTextGridDrawer()
        {
            return Drawer as RowMajorTextGridDrawer;
        }
    }
}
