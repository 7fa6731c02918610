/*
 * Android widget settings. Toggles come from the shared core toggle element, core code animates
 * buttons, and the front end does not call button presses itself.
 */
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Droid
{
	public class AndroidWidgets
		: OSWidgets
	{
		public override
			IGenericPropertyToggleElement CreateToggle(IElement parent, ISettableNotifierProperty<bool> property)
		{
			return ToggleElements.Core(parent, property);
		}

		public override
			bool CoreShouldAnimateButtons()
		{
			return true;
		}

		public override
			bool FrontEndCallsButtonPressed()
		{
			return false;
		}
	}
}
