/*
 * Supplies a screen context of unknown type whose root element is a test scroll container built
 * with a null argument, with no setup in its constructor.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class TestContext :
		AbstractScreenContext
	{
		public TestContext()
		{

		}
		public override ScreenContextType GetScreenContextType()
		{
			return ScreenContextType.Unknown;
		}
		protected override IElement CreateElement()
		{
			return new ExperienceTestScrollContainerElement(null);
		}

	}
}
