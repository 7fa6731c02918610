/*
 * Settings row that pairs a key text with the current display string of a ListPickModel. Selecting
 * the row pushes a new ListPickContext on that model. Each change notification from the model's
 * property clears the row's cache, so the next build reads a fresh Value. CreateElement lays out
 * the key and value as a fixed-width pair, adding an invisible button overlay when the container
 * type is Scroll.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListPick;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    /// <summary>
    /// e.g. "prec" "15"
    /// </summary>
    public class KeyValueSettingsListItem : AbstractTextListItem
    {
        public KeyValueSettingsListItem(string key, ListPickModel detail): base(key)
        {
            Key = key;
            Detail = detail;
            // Scroll is the default, so CreateElement adds the button overlay unless this property
            // is changed.
            ContainerContextType = ContainerContextType.Scroll;
            var property = detail.GenericProperty;
            // The handler captures the property, and Notify ignores the value it is given; each
            // change only clears the cache.
            property.Notifier += () => Notify(property.Value);
        }
        public KeyValueSettingsListItem(ListPickModel lpModel) : this(lpModel.Title, lpModel) {}
        /// <summary>
        /// Key is an alias for the base Text, which is why GetText and the title both track it.
        /// </summary>
        public string Key { get { return Text; } set { Text = value; } }
        public ContainerContextType ContainerContextType { get; set; }
        /// <summary>
        /// Value is not stored; it is read from Detail on every access.
        /// </summary>
        public string Value
        {
            get
            {
                var model = Detail;
                var stringValue = model.GetCurrentDisplayString();
                return stringValue;
            }
        }
        public ListPickModel Detail {get; set; }

        public override ContextAction GetSelectionAction()
        {
            // Every selection builds a new ListPickContext on the same Detail model.
            var ctx = new ListPickContext(Detail);
            return new PushContextAction(ctx);
        }  
        public override string GetText() { return Key; }
        public override AccessoryType GetAccessoryType() { return AccessoryType.Other; }

        public void Notify(int n)
        {
            ClearCache();
        }
        public FixedWidthElementPair CreateContentElement()
        {
            var k = Key;
            var v = Value;
            var font = PCLFonts.DefaultFunctionsSettingsFont;
            var color = Color.Black;
            var kElement = new TextElement(k, font, color);
            var vElement = new TextElement(v, font, color);
            // A 0.2 cm gap, converted to main-screen units and applied to one side of the key
            // element's padding.
            var pad = ScreenAdditions.ScreenCM(Zenmerio.Common.Screen.MainScreen, 0.2f);
            kElement.Padding = new ThicknessF(0, 0, pad, 0);
            var pair = new FixedWidthElementPair(kElement, vElement);
            var sePadding = SettingsElementDefaults.SettingsElementPaddingWithDY(0);
            pair.Padding = sePadding;
            pair.BackgroundColor = Color.Transparent;
            return pair;
        }
        public override IElement CreateElement()
        {
            var content = CreateContentElement();
            var ct = ContainerContextType;
            IElement element;
            // Any container type other than Scroll gets the bare pair, with no overlay.
            if (ct == ContainerContextType.Scroll)
            {
                element = new InvisibleButtonOverlayElement(content);
            }
            else 
            {
                element = content;
            }
            return element;
        }
    }
}
