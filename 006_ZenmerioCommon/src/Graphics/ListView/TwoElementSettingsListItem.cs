/*
 * A list row made of two elements, created on demand by left and right factory delegates and laid
 * out as a fixed-width pair.
 */
using System;

namespace Zenmerio.Common.Graphics.ListView
{
	public class TwoElementSettingsListItem : ListItem
	{
		public Func<IElement, IElement> CreateLeftElement { get; set; }
        public Func<IElement, IElement> CreateRightElement { get; set; }

		public IMeasureFamily2 LayoutMode { get; set; }

        public TwoElementSettingsListItem(Func<IElement, IElement> createLeft, Func<IElement, IElement> createRight, IMeasureFamily2 measureStrategy = null, AccessoryType accessory = AccessoryType.None)
        {
			CreateLeftElement = createLeft;
			CreateRightElement = createRight;
			// Without a measure strategy, the row uses FixedWidthElementPairDefault.
			LayoutMode = measureStrategy ?? FamilyMeasureStrategies2.FixedWidthElementPairDefault;
			_AccessoryType = accessory;
        }

        public override IElement CreateRawElement(IElement parent)
        {
			// The creators and mode are read each time an element is built, so changing these
			// properties affects elements built later.
			var leftCreator = CreateLeftElement;
			var rightCreator = CreateRightElement;
			var mode = LayoutMode;
			return FixedWidthElementPairs.FromElements(parent, leftCreator, rightCreator, mode);
		}
    }
}
