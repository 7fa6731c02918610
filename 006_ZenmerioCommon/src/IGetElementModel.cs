using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	/// <summary>
	/// A native view that shows an element and can give it back.
	/// </summary>
	public interface IGetElementModel
	{
		IElement GetModel();
	}
}
