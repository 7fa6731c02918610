/*
 * Decides whether a bottom bar appears and with what content. SillyProAds lazily creates one
 * shared factory, and that factory returns a pro-upgrade mode only when the screen context asks
 * for the bar and an upgrade is possible; otherwise it returns null.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Graphics.Purchase;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.Bars
{
	public static class CalculatorBarModelFactories
	{
		static BarModelFactory _SillyProAds;
		public static BarModelFactory SillyProAds
		{
			get
			{
				if (_SillyProAds == null)
					_SillyProAds = new SillyProBottomBarModelFactory();
				return _SillyProAds;
			}
		}
	}

	class SillyProBottomBarModelFactory : BarModelFactory
	{
		public override IBarModel CreateBarModel(IScreenContext context)
		{
			IBarModel ret = null;
			// Null tells the caller there is no bar. The mode comes from RandomOrCached, so
			// repeated calls in quick succession get the same message.
			if (context.WantsProUpgradeBottomBar() && CalculatorAppEnvironment.GetPlatformCalculatorApp().CouldProUpgrade())
				ret = ProUpgradeInfoModes.RandomOrCached();
			return ret;
		}
	}
}
