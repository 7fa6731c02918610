using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// An element that is or owns the calculator keyboard.
	/// </summary>
	public interface IGetKeyboardElement : IElement, IGetKeyboard
	{
	}
}
