using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Integer text field bound to a GenericProperty&lt;int&gt;, with the text filled from the
    /// model at construction.
    /// </summary>
    public class CommandLinkIntegerInputElement : TextInputElement
    {
        public CommandLinkIntegerInputElement(GenericProperty<int> link) : base(null)
        {
            CommandLink = link;
            UpdateContentFromModel();
        }

        public GenericProperty<int> CommandLink { get; set; }

        public override bool UpdateContentFromModel()
        {
            var commandLink = CommandLink;
            var value = commandLink.Value;
            var stringValue = value.ToString();
            return SetText(stringValue);
        }

        /// <summary>
        /// Text that does not parse leaves the model unchanged. The field is reloaded from the
        /// model either way, so rejected input is reverted and accepted input is shown in canonical
        /// form, for example "007" becomes "7" (TextInputElement.SendTextToModel reloads it).
        /// </summary>
        protected override bool SendTextToModelImplementation(string text)
        {
            int intVal;
            var result = int.TryParse(text, out intVal);
            if (result)
            {
                var commandLink = CommandLink;
                commandLink.Value = intVal;
            }

            return result;
        }

        

    }
}
