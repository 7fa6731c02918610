namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Something that can hand out the keyboard element it shows; the element may be null when no
    /// keyboard is built.
    /// </summary>
    public interface IGetKeyboard
    {
        KeyboardElement GetKeyboardElement();
    }
}
