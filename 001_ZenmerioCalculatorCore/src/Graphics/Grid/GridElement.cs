/*
 * Generic grid element that hands data, measurement, drawing, cell geometry and padding to a
 * GridDrawer obtained from the abstract CreateDrawer during construction. It also turns
 * single-finger touches into cell taps. TouchesBegan records the start point, TouchesBegan and
 * TouchesMoved record the latest point, and TouchesEnded reports a tap to the weakly held
 * ITappableGrid context when the two points lie within TapMaxDelta. Without a context, touches are
 * not claimed.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    internal abstract partial class GridElement<TData> : Element, ITappableGrid
    {
        public GridElement(
            IElement parent,
            List<List<TData>> data,
            ITappableGrid tappableContext = null)
            : base(parent)
        {
            // CreateDrawer is a virtual call from the base constructor, so a subclass override
            // runs before the subclass constructor body and should depend only on its argument.
            this.Drawer = this.CreateDrawer(data);
            // A null context leaves the grid untappable and TapMaxDelta unset.
            this.SetupTappability(tappableContext);
        }

        /// <summary>
        /// The data lives on the drawer; this element keeps no copy.
        /// </summary>
        public List<List<TData>> Data
        {
            get
            {
                return this.Drawer.Data;
            }
            set
            {
                this.Drawer.Data = value;
            }
        }


        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            return this.Drawer.DoUnadjustedMeasure(internalAvailable);
        }

        public virtual int NRows
        {
            get
            {
                return Drawer.NRows;
            }
        }
        /// <summary>
        /// Change detection is by list reference: editing the current list in place and passing it
        /// again returns false and does not invalidate.
        /// </summary>
        public bool UpdateAllData(List<List<TData>> allData, InvalidationTime invalidateIfChanged)
        {
            var current = this.Data;
            if (allData != current)
            {
                this.Data = allData;
                this.InvalidateIf(invalidateIfChanged.ShouldInvalidateNow);

                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag goes to the drawer and also gates InvalidateTree here. The result is the
        /// drawer's report of whether the cell changed.
        /// </summary>
        public bool UpdateDatum(Point columnAndRow, TData datum, bool invalidateIfChanged)
        {
            var wasChanged = Drawer.UpdateDatum(columnAndRow, datum, invalidateIfChanged);
            if (wasChanged && invalidateIfChanged)
            {
                this.InvalidateTree();
            }
            return wasChanged;
        }

        public RectangleF FrameForCell(Point columnAndRow)
        {
            return this.Drawer.FrameForCell(columnAndRow);
        }

        /// <summary>
        /// Converts a screen coordinate back to an index; TouchesEnded pairs this with
        /// ColumnForScreenX to build a (column, row) Point.
        /// </summary>
        public int RowForScreenY(float screenY)
        {
            return this.Drawer.RowForScreenY(screenY);
        }

        public int ColumnForScreenX(float screenX)
        {
            return this.Drawer.ColumnForScreenX(screenX);
        }

        //Spacing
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
        

        /// <summary>
        /// The drawer paints into a rectangle built from the arranged internal size.
        /// </summary>
        public override void LocalDraw(GraphicsContext g)
        {
            var rect = this.InternalArrangedSize().ToRectangleF();

            this.Drawer.Draw(g, rect);
        }

        /// <summary>
        /// Drawer caches are cleared along with the layout.
        /// </summary>
        public override void ClearLayout(bool clearWidthAndHeightProperties = true)
        {
            base.ClearLayout(clearWidthAndHeightProperties);
            this.Drawer.ClearAllCaches();
        }

        /// <summary>
        /// Null when tappability was never set up; otherwise it is whatever the weak reference
        /// yields.
        /// </summary>
        public ITappableGrid GetContext()
        {
            ITappableGrid ret = null;
            var reference = this.ContextReference;
            if (reference != null)
            {
                ret = this.ContextReference.TryGetTarget();
            }
            return ret;
        }

        /// <summary>
        /// Only a single touch updates LastTouchPoint. With two or more touches the earlier point
        /// is kept and false is returned.
        /// </summary>
        public bool HandleTouches(List<PointF> locationsOfSortedTouches)
        {
            bool ret = false;
            if (locationsOfSortedTouches.Count == 1)
            {
                var locationOfSingleTouch = locationsOfSortedTouches[0];
                this.LastTouchPoint = locationOfSingleTouch;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// The grid counts as tappable only while a context is still reachable through the weak
        /// reference.
        /// </summary>
        public bool IsTappable()
        {
            var wr = this.ContextReference;
            if ((wr != null) && (wr.TryGetTarget() != null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// HandleTouches sets LastTouchPoint to the same point as TouchesBeganPoint, so a touch
        /// without movement has distance zero. Multi-touch is still claimed when tappable.
        /// </summary>
        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            bool ret = false;
            if (this.IsTappable())
            {
                ret = true;
                this.HandleTouches(locationsOfSortedTouches);
                if (locationsOfSortedTouches.Count == 1)
                {
                    this.TouchesBeganPoint = locationsOfSortedTouches[0];
                }

            }
            return ret;
        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            bool ret = this.IsTappable();
            if (ret)
            {
                this.HandleTouches(locationsOfSortedTouches);
            }
            return ret;
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            var ret = this.IsTappable();
            if (ret)
            {
                bool evalPoint = false;
                var lastTouchPointNullable = this.LastTouchPoint;
                var touchesBeganNullable = this.TouchesBeganPoint;
                if ((lastTouchPointNullable.HasValue) && (touchesBeganNullable.HasValue))
                {
                    var lastTouchPoint = lastTouchPointNullable.Value;

                    // A tap needs both points recorded, at a distance no greater than TapMaxDelta,
                    // which is one screen centimetre.
                    evalPoint = touchesBeganNullable.Value.Distance(lastTouchPoint) <= this.TapMaxDelta;

                }
                if (evalPoint)
                {
                    var lastTouchPoint = lastTouchPointNullable.Value;

                    // Y selects the row and X the column, giving Point(column, row) for
                    // CellTapped.
                    var y = this.RowForScreenY(lastTouchPoint.Y);
                    var x = this.ColumnForScreenX(lastTouchPoint.X);

                    var columnAndRow = new Point(x, y);
                    this.CellTapped(columnAndRow);
                }


            }

            return ret;
        }

        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            base.TouchesCancelled(locationsOfSortedTouches);
        }

        /// <summary>
        /// Forwards to the context if it is still alive; otherwise the tap is dropped.
        /// </summary>
        public void CellTapped(Point columnAndRow)
        {
            ITappableGrid context = this.GetContext();
            if (context != null)
            {
                context.CellTapped(columnAndRow);
            }
        }

        public void SetupTappability(ITappableGrid context)
        {
            if (context != null)
            {
                this.ContextReference = new WeakReference<ITappableGrid>(context);

                // The tap tolerance is set only here, when a context exists.
                this.TapMaxDelta = Screen.MainScreen.ScreenCM(1f);
            }
            else
            {
                this.ContextReference = null;
            }
        }
    }
}
