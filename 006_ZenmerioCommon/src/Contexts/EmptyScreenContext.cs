/*
 * A placeholder screen titled "Unimplemented Screen" with ads at the bottom. It throws
 * BreakingException if it is ever asked to build its element.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Contexts
{
	class EmptyScreenContext : ScreenContext
	{
		public override Graphics.Bars.BarPositioningStrategy GetAdPositioningStrategy()
		{
			return Graphics.Bars.BarPositioningStrategies.Bottom;
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles("Unimplemented Screen", null);
		}

		protected override Graphics.IElement CreateElement()
		{
			throw new BreakingException();
		}

	}
}
