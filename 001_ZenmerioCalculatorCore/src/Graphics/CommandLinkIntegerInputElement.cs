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
        public CommandLinkIntegerInputElement(GenericProperty<int> link)
        {
            CommandLink = link;
            GetTextFromModel();
        }

        public GenericProperty<int> CommandLink { get; set; }

        public override void GetTextFromModel()
        {
            var commandLink = CommandLink;
            var value = commandLink.Value;
            var stringValue = value.ToString();
            Text = stringValue;
        }

        /// <summary>
        /// Text that does not parse leaves the model unchanged. The field is reloaded from the
        /// model either way, so rejected input is reverted and accepted input is shown in canonical
        /// form, for example "007" becomes "7".
        /// </summary>
        public override bool SendTextToModel(string text)
        {
            int intVal;
            var result = int.TryParse(text, out intVal);
            if (result)
            {
                var commandLink = CommandLink;
                commandLink.Value = intVal;
            }
            GetTextFromModel();

            return result;
        }

        

    }
}
