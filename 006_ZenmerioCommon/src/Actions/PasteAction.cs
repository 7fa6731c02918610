/*
 * An action that carries text to paste; ActionScreenContext.PasteTo fires it through the action
 * manager.
 */
namespace Zenmerio.Common.Actions
{
    public class PasteAction : CalculatorAction
    {
        public string Content { get; set; }

        public PasteAction(string content)
        {
            Content = content;
        }
    }
}
