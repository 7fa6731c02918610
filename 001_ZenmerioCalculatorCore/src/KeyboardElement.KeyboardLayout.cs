using Zenmerio.Common.Contexts;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using System.Drawing;
using Zenmerio.Common.Notifications;

using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;





namespace Zenmerio.Calculator.Core
{
	public partial class KeyboardElement
	{
		public KeyboardElement (IElement parent, KeyboardLayout layout, IActionContext context)
			: base(parent)
		{
			KeyboardLayout = layout;
			var layoutKeys = layout.Keys.ToList ();
			var locatedButton = new List<ButtonElementWithLocation> ();
			
			SetBackgroundColor(layout.BackgroundColor);
			foreach (KeyboardLayoutKey keyboardLayoutKey in layoutKeys) {
				string key = keyboardLayoutKey.Name;
				var location = new ButtonElementWithLocation (keyboardLayoutKey, context);
				locatedButton.Add (location);
				var button = location.ButtonElement;
				var shortAction = new KeyAction (key, KeyActionType.ShortPress) as IAction;
				var longAction = new KeyAction (key, KeyActionType.LongPress) as IAction;
				button.PressAction = () => context.FireAction (shortAction, null);
				button.LongPressAction = () => context.FireAction (longAction, null);
			}
			LocatedButtons = locatedButton;

			var geometryConfig = layout.GeometryConfig;
			GeometryConfig = geometryConfig;
			var dimensions = layout.KeyboardDimensions;
			NRows = dimensions.Height;
			NColumns = dimensions.Width;

			SetupDebugNotifications ();


		}
		public int NRows{
			get;
			set;
		}
		public int NColumns{
			get;
			set;
		}
		public KeyboardLayout KeyboardLayout{
			get;
			set;
		}

		public KeyboardGeometryConfig GeometryConfig {
			get;
			set;

		}

#if DEBUG
#endif
	}
}
