using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// An element of the tree that holds a keyboard: the keyboard itself, a dummy standing in for
    /// it, or a screen element owning one.
    /// </summary>
    public interface IGetKeyboardElement : IGetKeyboard, IElement
    {
    }
}
