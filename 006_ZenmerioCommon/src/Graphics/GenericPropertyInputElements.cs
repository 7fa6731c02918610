/*
 * Binds text inputs to settable notifier properties holding a double, a nullable double, an int or
 * a TextWithCursor. Each constructor stores the property, then calls UpdateContentFromModel, which
 * formats the model value and applies it through SetText. When editing ends, the base class calls
 * SendTextToModelImplementation and then UpdateContentFromModel, so rejected text is replaced by
 * the model's current value.
 */
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Graphics
{
    public class GenericPropertyDoubleInputElement : TextInputElement
    {
        public ISettableNotifierProperty<double> GenericProperty { get; set; }

        public int GetDecimalPlaces { get; set; }

        public sealed override bool UpdateContentFromModel()
        {
            var d = GenericProperty.Value;
            // Built on every call, so a change to GetDecimalPlaces shows at the next refresh.
            DecimalDisplayOptions dps = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(GetDecimalPlaces);
            string s = d.DisplayString(dps);
            return SetText(s);
        }

        public GenericPropertyDoubleInputElement(IElement parent, ISettableNotifierProperty<double> property, int getDigits = 5) : base(parent)
        {
            GetDecimalPlaces = getDigits;
            GenericProperty = property;
            // Must follow the assignment of GenericProperty, since the update reads its Value.
            UpdateContentFromModel();
        }

        protected override bool SendTextToModelImplementation(string text)
        {
            double value = text.TryParse();
            // Only a finite result reaches the property. A non-finite one leaves the model
            // unchanged and returns false.
            bool success = value.IsFinite();
            if (success)
            {
                GenericProperty.Value = value;
            }
            return success;
        }
    }

    public class GenericPropertyDoubleQInputElement : TextInputElement
    {
        public ISettableNotifierProperty<double?> GenericProperty { get; set; }

        public int GetDecimalPlaces { get; set; }

        public sealed override bool UpdateContentFromModel()
        {
            var q = GenericProperty.Value;
            // A null value shows as empty text rather than a formatted number.
            string s = !q.HasValue ? "" : q.Value.DisplayString(DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(GetDecimalPlaces));
            return SetText(s);
        }

        public GenericPropertyDoubleQInputElement(IElement parent, ISettableNotifierProperty<double?> property, int getDigits = 5) : base(parent)
        {
            GetDecimalPlaces = getDigits;
            GenericProperty = property;
            UpdateContentFromModel();
        }

        protected override bool SendTextToModelImplementation(string text)
        {
            // Blank or non-finite input never writes null or a new value, yet true is returned, so
            // the refresh afterwards shows the old value again.
            if (!string.IsNullOrWhiteSpace(text))
            {
                double value = text.TryParse();
                if (value.IsFinite())
                {
                    GenericProperty.Value = value;
                }
            }
            return true;
        }
    }

    public class GenericPropertyIntegerInputElement : TextInputElement
    {
        public ISettableNotifierProperty<int> CommandLink { get; set; }

        public GenericPropertyIntegerInputElement(IElement parent, ISettableNotifierProperty<int> link) : base(parent)
        {
            CommandLink = link;
            UpdateContentFromModel();
        }

        public sealed override bool UpdateContentFromModel()
        {
            int z = CommandLink.Value;
            string s = z.ToString();
            return SetText(s);
        }

        protected override bool SendTextToModelImplementation(string text)
        {
            // Text with a decimal point, blank text or a value out of int range fails here and
            // leaves the property unchanged.
            var b = int.TryParse(text, out int i);
            if (b)
            {
                CommandLink.Value = i;
            }
            return b;
        }
    }


    public class GenericPropertyTextInputElement : TextInputElement
    {
        public ISettableNotifierProperty<TextWithCursor> GenericProperty { get; set; }

        public GenericPropertyTextInputElement(IElement parent, ISettableNotifierProperty<TextWithCursor> property) : base(parent)
        {
            GenericProperty = property;
            TextInputType = TextInputType.Text;
            UpdateContentFromModel();
        }

        public sealed override bool UpdateContentFromModel()
        {
            var t = GenericProperty.Value;
            string s = t.GetText();
            var b = SetText(s);
            // Copies the model's getter at each refresh, so a later replacement of it shows only
            // after the next refresh.
            GetPlaceholder = t.GetPlaceholder;
            return b;
        }

        protected override bool SendTextToModelImplementation(string text)
        {
            var p = GenericProperty;
            // Changes the existing TextWithCursor in place, so its cursor index and placeholder
            // are kept.
            p.Value.SetText(text);
            p.Notify(); //need to notify because we are changing sub properties, which will not notify the upper layer as a setting property.
            return true;
        }
    }
}
