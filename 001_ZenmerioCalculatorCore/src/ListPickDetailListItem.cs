/*
 * One row in a pick list. It shows a display string with an empty hint and the accessory held in
 * AccessoryType, which starts as None. Selecting the row pops navigation back once.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Calculator.Core
{
    public class ListPickDetailListItem : AbstractListItem
    {
        public ListPickDetailListItem(string displayString, bool isCurrent)
        {
            DisplayText = displayString;
            RepresentsCurrentValue = isCurrent;
            AccessoryType = AccessoryType.None;
        }

        bool RepresentsCurrentValue { get; set; }

        string DisplayText { get; set; }

        public override IElement CreateElement()
        {
            var titleText = DisplayText;
            var representsCurrentValue = RepresentsCurrentValue;
            var textWithHint = new TextWithHint(titleText, string.Empty);
            var accessoryType = GetAccessoryType();
            var textWithHintElementWithAccessory =
                new TextWithHintElementWithAccessory(textWithHint, accessoryType);
            return textWithHintElementWithAccessory;
        }

        public override ContextAction GetSelectionAction()
        {
            // This action only pops once; the row does not store the choice itself.
            return new PopOnceNavigationAction();
        }

        /// <summary>
        /// GetAccessoryType returns this value as it stands, so changing it before CreateElement
        /// changes the accessory on the built element.
        /// </summary>
        public AccessoryType AccessoryType { get; set; }

        public override AccessoryType GetAccessoryType()
        {
            return AccessoryType;
        }
    }
}
