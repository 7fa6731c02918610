/*
 * A text-with-hint element that also carries one accessory child. The accessory is placed against
 * the right edge and centred vertically. The public constructor builds the accessory and its
 * horizontal offset from an accessory type via the accessory factory, and picks an image version
 * error finder for that type. When bound, a pressable accessory reports taps back to the binding
 * target along with the row index.
 */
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
		TextWithHintElementWithAccessory (TextWithHint twh, IElement accessory, IImageVersionElementErrorFinder errorFinder)
			: base(twh)
		{
			Accessory = accessory;
			VersionErrorFinder = errorFinder;
		}
		public TextWithHintElementWithAccessory (TextWithHint twh, AccessoryType accessoryType)
			: this(twh, accessoryType, AccessoryImageVersionErrorFinders.ImageVersionErrorFinder(accessoryType)) 
		{
		}
		private TextWithHintElementWithAccessory (TextWithHint twh, AccessoryType accessoryType, IImageVersionElementErrorFinder errorFinder)
			: this(twh, ListViewAccessoryFactory.AccessoryElement(null, accessoryType), errorFinder)
		{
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
		public IImageVersionElementErrorFinder VersionErrorFinder{
			get;
			set;

		}
		/// <summary>
		/// Accessories that do not take presses are left unbound. The lambda captures the target
		/// and index, so binding again replaces the earlier handler.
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
		/// Stays an empty rectangle until layout has happened. After that, the accessory's right
		/// edge sits at the internal width plus AccessoryDX: width 300, offset 10 and an accessory
		/// 44 wide give x 266. It is centred vertically with a rounded offset.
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
					var accessoryX = internalWidth + accessoryDX - accessoryWidth;

					
					var accessoryHeight = accessorySize.Height;
					var accessoryInternalHeight = (float)this.InternalArrangedHeight();
					var accessoryHeightDY = ((accessoryInternalHeight - accessoryHeight) / 2).RoundToFloat ();
					accessoryFrame = new RectangleF (accessoryX, accessoryHeightDY, accessoryWidth, accessoryHeight);
				}
				return accessoryFrame;
			}
		}
		/// <summary>
		/// Only the accessory is arranged here, using the frame computed from the current layout.
		/// </summary>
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
}
