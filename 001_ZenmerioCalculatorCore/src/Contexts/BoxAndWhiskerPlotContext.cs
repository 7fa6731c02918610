/*
 * Builds the box-and-whisker plot screen: New constructs the context and then calls Initialize.
 * CreateElement draws the DatasetAndFriends that it reads from the dataset store through the
 * window model.
 */
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class BoxAndWhiskerPlotContext : GenericPlotScreenContext
	{
		public static BoxAndWhiskerPlotContext New(IGetWindowModel getStore)
		{
			var ret = new BoxAndWhiskerPlotContext(getStore);
			ret.Initialize();
			return ret;
		}

		protected override IElement CreateElement()
		{
			DatasetAndFriends dataset = this.GetDatasetStoreViaWM().DatasetAndFriends;
			var ret = new BoxAndWhiskerPlotElement(null, this, dataset);
			return ret;
		}

		/// <summary>
		/// No reload is requested on resume by default, so the plot built at creation stays in
		/// place.
		/// </summary>
		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.None;
		} 

		protected BoxAndWhiskerPlotContext(IGetWindowModel getStore) : base(getStore) { }
	}
}
