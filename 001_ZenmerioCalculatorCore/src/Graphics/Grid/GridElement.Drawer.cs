/*
 * Holds the drawer, data-update logic and tap-tracking properties shared by grid elements. The
 * constructor builds a drawer for the initial data and sets up tapping, and the font and cache
 * calls are passed straight to that drawer.
 */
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
    internal abstract partial class GridElement<TData>
    {




        public abstract GridDrawer<TData> CreateDrawer(List<List<TData>> data);


        /// <summary>
        /// CreateDrawer is a virtual call made from the base constructor, so a subclass's override
        /// runs before that subclass's own constructor body and cannot rely on fields set there.
        /// </summary>
        public GridElement(List<List<TData>> data, ITappableGrid tappableContext = null) : base(null)
        {

            Drawer = CreateDrawer(data);
			SetupTappability(tappableContext);

        }

        public GridDrawer<TData> Drawer { get; set; }

		/// <summary>
		/// Compares by reference only: passing the same list object returns false and does not
		/// invalidate, even if its contents were changed in place. A different list is stored, and
		/// the element invalidates only when the given invalidation type asks for it.
		/// </summary>
		public bool UpdateAllData(List<List<TData>> allData, InvalidationType invalidateIfChanged)
		{
			if (object.ReferenceEquals(allData, Data))
				return false;
			Data = allData;
			this.InvalidateIf(invalidateIfChanged.ShouldInvalidate);
			return true;
		}

        public virtual void SetAllFont(PCLFont font)
        {
            Drawer.SetAllFont(font);
        }

		public void ClearAllCaches()
		{
			Drawer.ClearAllCaches();
		}





        #region ITappable 

        public WeakReference<ITappableGrid> ContextReference { get; set; }



        public PointF? LastTouchPoint { get; set; }

		public PointF? TouchesBeganPoint { get; set; }

		public float TapMaxDelta { get; set; }
        #endregion

    }
}
