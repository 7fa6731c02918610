/*
 * An action that carries text inserted by the system keyboard, visible only inside this assembly.
 */
namespace Zenmerio.Common.Actions
{
    internal class SystemKeyboardInsertTextKeyPress : CalculatorAction
    {
        public string Text { get; set; }

        public SystemKeyboardInsertTextKeyPress(string text)
        {
            Text = text;
        }
    }
}
