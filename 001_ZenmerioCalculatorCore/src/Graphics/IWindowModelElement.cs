using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// An element that holds the window model; children look it up as their ancestor.
	/// </summary>
	public interface IWindowModelElement : IElement, IGetWindowModel
	{
	}
}
