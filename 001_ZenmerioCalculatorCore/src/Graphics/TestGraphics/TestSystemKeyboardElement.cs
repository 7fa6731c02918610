using Zenmerio.Common.Graphics;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// A test element that asks for the system keyboard and ignores its keypresses.</summary>
    public class TestSystemKeyboardElement : Element, IHandleSystemKeypress
    {
        public TestSystemKeyboardElement(IElement parent) : base(parent)
        {
        }

        /// <summary>
        /// Always asks for the system keyboard. The keypress handlers below discard all input.
        /// </summary>
        protected override bool GetWantsSystemKeyboardInternal()
        {
            return true;
        }

        public void InsertTextFromSystemKeypress(string text)
        {
        }

        public void HandleSystemDeleteKeypress()
        {
        }
    }
}
