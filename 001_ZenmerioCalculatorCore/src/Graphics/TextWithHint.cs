/*
 * Pairs display text with its hint. Subclasses may reassign either value.
 */
namespace Zenmerio.Calculator.Core.Graphics
{
    public class TextWithHint
    {
        public TextWithHint(string text, string hint)
        {
            Text = text;
            Hint = hint;
        }

        public string Text { get; protected set; }
        public string Hint { get; protected set; }
    }
}
