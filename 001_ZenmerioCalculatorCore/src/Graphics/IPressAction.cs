/*
 * Holds the delegate to run when the element is pressed.
 */
using System;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IPressAction
	{
		Action PressAction { get; set; }
	}
}
