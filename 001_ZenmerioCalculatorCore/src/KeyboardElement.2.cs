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
	public class KeyboardElement : Zenmerio.Calculator.Core.Graphics.Framework.Element
	{
		public KeyboardElement (Zenmerio.Calculator.Core.Keyboard.KeyboardGroup whichKeyboard, Zenmerio.Calculator.Core.Graphics.DeviceDisplayMode mode, IActionContext context) 
			: this(KeyboardLayoutEngine.GetKeyboard (whichKeyboard, mode), context)
		{
		}
		
		public KeyboardElement (KeyboardLayout layout, IActionContext context)
		{
			KeyboardLayout = layout;
			var layoutKeys = layout.Keys.ToList ();
			var locatedButton = new List<ButtonElementWithLocation> ();
			
			BackgroundColor = layout.BackgroundColor;
			foreach (KeyboardLayoutKey keyboardLayoutKey in layoutKeys) {
				string key = keyboardLayoutKey.Name;
				var location = new ButtonElementWithLocation (keyboardLayoutKey);
				locatedButton.Add (location);
				var button = location.ButtonElement;
				var shortAction = new KeyPress (key, KeyPressType.ShortPress) as IAction;
				var longAction = new KeyPress (key, KeyPressType.LongPress) as IAction;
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
		public List<ButtonElementWithLocation> LocatedButtons{
			get;
			set;
		}
		public KeyboardLayout KeyboardLayout{
			get;
			set;
		}
		public override IEnumerable<IElement> GetDefaultChildren ()
		{
			return Buttons.ToList ();
		}

		public KeyboardGeometryConfig GeometryConfig {
			get;
			set;

		}
		public KeyboardGeometry GeometryWithSize(SizeF sizeF){
			var size = sizeF.ToSize ();
			var geometry = new KeyboardGeometry (GeometryConfig, size, NRows, NColumns);
			return geometry;
		}
		public List<ButtonElement> Buttons {
			get {
				var locatedButtons = LocatedButtons;
				var buttons = locatedButtons.Select (bwl => bwl.ButtonElement).ToList ();
				return buttons;
			}
		}

		public Rectangle FrameForLocatedButton (ButtonElementWithLocation button, Size keyboardSize)
		{
			return new Rectangle ();
		}

		public override void UnadjustedArrangeChildren (SizeF arranged)
		{
		
			var buttons = LocatedButtons;
			var config = GeometryConfig;
			var iarranged = arranged.ToSize ();
			var geom = GeometryWithSize (iarranged);
			
			foreach (ButtonElementWithLocation button in buttons) {
				var frame = button.LocationRowsColumns;
				var frameInPoints = geom.FrameForLocation(frame);
				



				var buttonElement = button.ButtonElement;
				
				buttonElement.Layout (frameInPoints);


			}
		}
		public override Zenmerio.Common.Maths.SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren (SizeF available)
		{
			var natural = base.DoUnadjustedMeasureSelfAfterMeasuringChildren (available);
			var width = (float)natural.Width;
			var height = (float)natural.Height;
			var preferredRatio = GeometryConfig.MinSuggestedWidthToHeightRatio;
			var heightGivenWidth = width / preferredRatio;

			
			if (height > heightGivenWidth) {
				natural.Height = (float)(int)heightGivenWidth;
			}
			
			return natural;

		}
		public void SetupDebugNotifications ()
		{
#if DEBUG
			NotificationCenter
				.DefaultCenter
				.AddWeakObserverOnMainThread (NotificationKey.RequestDebugKeypress, this.DebugKeypress);
#endif
		}
	}
}
