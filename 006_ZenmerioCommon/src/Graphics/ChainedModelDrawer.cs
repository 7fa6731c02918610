/*
 * Lets a drawer for one model type serve another. Every measure, draw and bounds call first
 * converts the outer model with the supplied map, then hands the result to the inner drawer with
 * the size or rectangle unchanged.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class ChainedModelDrawer<TOuterModel, TInnerModel> : ModelDrawer<TOuterModel>
		where TOuterModel : IDrawerModel
		where TInnerModel : IDrawerModel
	{
		IModelDrawer<TInnerModel> _InnerDrawer { get; set; }
		/// <summary>
		/// Runs once per call with no caching, so a map that builds a new model, as
		/// ModelDrawers.SettingsTitle does, allocates on every measure and draw.
		/// </summary>
		Func<TOuterModel, TInnerModel> _ModelMap { get; set; }

		public override SizeF DoUnadjustedMeasureImplementation(SizeF available, TOuterModel model)
		{
			var innerModel = _ModelMap(model);
			return _InnerDrawer.DoUnadjustedMeasureImplementation(available, innerModel);
		}

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, TOuterModel state)
		{
			var innerModel = _ModelMap(state);
			return _InnerDrawer.DrawImplementation(g, rect, innerModel);
		}

		public override RectangleF GetDrawingBoundsImplementation(RectangleF available, TOuterModel model)
		{
			var innerModel = _ModelMap(model);
			return _InnerDrawer.GetDrawingBoundsImplementation(available, innerModel);
		}

		public ChainedModelDrawer(IModelDrawer<TInnerModel> innerDrawer, Func<TOuterModel, TInnerModel> modelMap)
		{
			_InnerDrawer = innerDrawer;
			_ModelMap = modelMap;
		}
	}
}
