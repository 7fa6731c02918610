/*
 * Builds the histogram screen: New constructs and initializes it, CreateElement wraps the current
 * dataset, and resuming requests no reload.
 */
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class HistogramScreenContext : GenericPlotScreenContext
	{ 
		protected override IElement CreateElement()
		{
			var dataset = DatasetAndFriends;
			return new HistogramElement(null, this, dataset);
		}

		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.None;
		} 

		/// <summary>
		/// Protected, so outside callers go through New, which runs Initialize.
		/// </summary>
		protected HistogramScreenContext(IGetWindowModel getStore) : base(getStore) {}

		public static HistogramScreenContext New(IGetWindowModel getStore) 
		{
			var ret = new HistogramScreenContext(getStore);
			ret.Initialize();
			return ret;
		}
	}
}
