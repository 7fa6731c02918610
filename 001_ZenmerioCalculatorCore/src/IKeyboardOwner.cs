namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Something that owns a keyboard element.</summary>
    internal interface IKeyboardOwner
    {
        /// <summary>
        /// Returns the keyboard element this owner holds.
        /// </summary>
        KeyboardElement GetKeyboardElement();
    }
}
