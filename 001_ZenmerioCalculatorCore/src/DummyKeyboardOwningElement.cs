using System.Linq;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal class DummyKeyboardOwningElement : DummyTreeOwningElement, IGetKeyboardElement, IGetKeyboard, IPressable
	{
		public DummyKeyboardOwningElement(IElement parent, IElement keyboard) : base(parent, keyboard)
		{
		}

		/// <summary>
		/// Returns null when the dummy content is not a KeyboardElement.
		/// </summary>
		public KeyboardElement GetKeyboardElement()
		{
			return DummyContent as KeyboardElement;
		}

		/// <summary>
		/// A key's press comes through its touches (ButtonTouchesEnded), so the view's press does nothing here.
		/// </summary>
		public void WasPressed()
		{
		}

		/// <summary>
		/// The view's long press goes to the key whose touch is in progress (its LongPressAction).
		/// </summary>
		public void WasLongPressed()
		{
			GetKeyboardElement()?.LocatedButtons.Select(located => located.ButtonElement).FirstOrDefault(button => button.TouchesInProgress)?.WasLongPressed();
		}
	}
}
