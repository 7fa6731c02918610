/*
 * Contract for objects exposing a settable Action through a property named PressAction.
 */
using System;

namespace Zenmerio.Common.Graphics
{
	public interface IPressAction
	{
		Action PressAction { get; set;}
	}
}
