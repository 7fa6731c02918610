/*
 * Gives access to an object's UI element.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Contexts
{
	public interface IGetElement
	{
		IElement GetElement ();
	}
}
