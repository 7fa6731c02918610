using System;
using System.Collections.Generic;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TextWithHintElementWithAccessory : TextWithHintElement
	{
		/// <summary>
		/// Shared by the public path; the error finder is kept so the accessory image lookup can
		/// use it.
		/// </summary>
		TextWithHintElementWithAccessory (TextWithHint twh, IElement accessory, IImageVersionErrorFinder errorFinder)
			: base(twh)
		{
			Accessory = accessory;
			VersionErrorFinder = errorFinder;
		}
		public TextWithHintElementWithAccessory (TextWithHint twh, AccessoryType accessoryType)
			: this(twh, accessoryType, AccessoryImageVersionErrorFinders.ImageVersionErrorFinder(accessoryType)) 
		{
		}
		private TextWithHintElementWithAccessory (TextWithHint twh, AccessoryType accessoryType, IImageVersionErrorFinder errorFinder)
			: this(twh, ListViewAccessoryFactory.AccessoryElement(accessoryType, errorFinder), errorFinder)
		{
			// AccessoryDX is set only through this path; the private element constructor leaves it
			// at zero.
			AccessoryDX = ListViewAccessoryFactory.AccessoryDX (accessoryType);
		}

		public IElement Accessory {
			get;
			set;
		}
		public float AccessoryDX {
			get;
			set;
		}
		public IImageVersionErrorFinder VersionErrorFinder{
			get;
			set;

		}
		/// <summary>
		/// Only pressable accessories, such as the info button, report taps; image accessories and
		/// null are left unbound.
		/// </summary>
		public override void BindAccessory (IAccessoryBindingTarget target, int index)
		{
			var acc = Accessory;
			var pressable = acc as IPressAction;

			if (pressable != null) {
				pressable.PressAction = () => target.AccessoryButtonTapped (index);
			}
			
		}
		/// <summary>
		/// Returns an empty rectangle until this element has a layout.
		/// </summary>
		public RectangleF AccessoryFrame {
			get {
				RectangleF accessoryFrame;
				accessoryFrame = new RectangleF();
				if (HasLayout) {
					var internalWidth = (float)this.InternalArrangedWidth();
					var accessory = Accessory;
					SizeF accessorySize = accessory.Measured;
					var accessoryWidth = accessorySize.Width;
					var accessoryDX = AccessoryDX;
					// Right-aligns the accessory to the internal width shifted by AccessoryDX,
					// e.g. internal 300, DX 10, accessory 40 gives x=270.
					var accessoryX = internalWidth + accessoryDX - accessoryWidth;

					
					var accessoryHeight = accessorySize.Height;
					var accessoryInternalHeight = (float)this.InternalArrangedHeight();
					var accessoryHeightDY = ((accessoryInternalHeight - accessoryHeight) / 2).RoundToFloat ();
					accessoryFrame = new RectangleF (accessoryX, accessoryHeightDY, accessoryWidth, accessoryHeight);
				}
				return accessoryFrame;
			}
		}
		public override void UnadjustedArrangeChildren (SizeF actual)
		{
			var acc = Accessory;
			if (acc != null) {
				var frame = AccessoryFrame;
				acc.Arrange (frame);
			}
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var children = new List<IElement> ();
			var accessory = Accessory;
			if (accessory != null) {
				children.Add (accessory);
			}
			return children;
		}
	}
	public static class ListViewAccessoryFactory
	{
		/// <summary>
		/// Smaller side of the main screen in pixels, so sizes follow the short edge in either
		/// orientation.
		/// </summary>
		public static int MinScreenSide {
			get {
				var screen = Screen.MainScreen;
				var pixelSize = screen.PixelSize;
				var minSide = pixelSize.MinSide ();
				return minSide;
			}
		}
		public static IElement NewCheckMarkElement (IImageVersionErrorFinder errorFinder)
		{
			var al = new ImageElement("ListView.checkmark", default(ThicknessF));
			al.SetCustomErrorFunction (errorFinder);
			return al;
		}
		public static IElement NewDrillDownElement (IImageVersionErrorFinder errorFinder)
		{
			var al = new ImageElement("ListView.drilldown", default(ThicknessF));
			al.SetCustomErrorFunction (errorFinder);
			return al;
		}
		public static IElement NewInfoButtonElement (IImageVersionErrorFinder errorFinder)
		{
			var name = "ListView.info";
			
			var ats = AttributedString.SharedInvisibleAttributedString;
			var but = new ButtonElement (ats, null, null, name);
			but.ImageVersionErrorFinderGetter = requestedWidth => errorFinder;
			but.ForegroundSizeProportion = 0.5f;

			var screenMinSide = MinScreenSide;
			// Info button is a square 12% of the short screen side, e.g. 1080 gives 129.6.
			var size = (float)(screenMinSide * 0.12f);
			but.Width = size;
			but.Height = size;
			return  but;
		}

		/// <summary>
		/// Returns null for None, and for every type on systems that draw their own row icons; an
		/// unknown type throws.
		/// </summary>
		public static IElement AccessoryElement (AccessoryType type, IImageVersionErrorFinder errorFinder)
		{
			if (OperatingSystem.WantsCustomIconsOnListViewRows) {
				switch (type) {
					case AccessoryType.None:
						return null;
					case AccessoryType.Other:
						return NewCheckMarkElement (errorFinder);
					case AccessoryType.Submenu:
						return NewDrillDownElement (errorFinder);
					case AccessoryType.InfoButton:
						return NewInfoButtonElement (errorFinder);
					default:
						throw new NotImplementedException ();
				}
			}
			return null;
		}

		/// <summary>
		/// Horizontal offset of the accessory: 2% of the short side, rounded, e.g. 1080 gives 22;
		/// drill-down sits flush with zero.
		/// </summary>
		public static float AccessoryDX (AccessoryType type)
		{
			float ret;
			float minSide = Screen.MainScreen.PixelSize.MinSide ();
			switch (type) {
				case AccessoryType.None:
				case AccessoryType.Other:
					ret = (minSide * 0.02f).RoundToFloat ();
					break;
				case AccessoryType.Submenu:
					ret = 0;
					break;
				case AccessoryType.InfoButton:
					ret = (minSide * 0.02f).RoundToFloat ();
					break;
				default:
					throw new NotImplementedException ();
			}
			return ret;
		}
	}
}
