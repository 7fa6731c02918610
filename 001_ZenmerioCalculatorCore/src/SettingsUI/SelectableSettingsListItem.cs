/*
 * A text settings row whose selection runs a stored action that takes the current screen context.
 * Each request for the selection action wraps the stored action in a new ConcreteContextAction.
 * The row element is the text with an empty hint and the row's accessory, inside an invisible
 * button overlay.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Notifications;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.DataLayer;
using System;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class SelectableSettingsListItem : AbstractTextListItem
    {
        public SelectableSettingsListItem(string text, Action<IScreenContext> selectionAction)
            : base(text)
        {
            SelectionAction = selectionAction;
        }

        public Action<IScreenContext> SelectionAction { get; set; }

        public override ContextAction GetSelectionAction()
        {
            // SelectionAction is read at call time, so replacing the property changes what later
            // selections do.
            var action = SelectionAction;
            ContextAction contextAction = new ConcreteContextAction(action);
            return contextAction;
        }

        public override IElement CreateElement()
        {
            var text = GetText();
            var textWithHint = new TextWithHint(text, string.Empty);
            // GetAccessoryType is overridden by subclasses such as PushContextSettingsListItem,
            // which changes the accessory without overriding CreateElement.
            var accessoryType = GetAccessoryType();
            var withAccessory = new TextWithHintElementWithAccessory(textWithHint, accessoryType);
            var answer = new InvisibleButtonOverlayElement(withAccessory);
            return answer;
        }
    }
}
