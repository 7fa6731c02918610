using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// TModel is the drawer model type that this element exposes to its drawer.
	/// </summary>
	public interface IDrawerElement<TModel> : IElement, IStylable, IGetDrawerModel where TModel : IDrawerModel
	{
		TModel GetSpecificDrawerModel();
		IDrawer GetDrawer();
	}

	/// <summary>
	/// An element drawn from a drawer model of any type, by its drawer.
	/// </summary>
	public interface IDrawerElement : IDrawerElement<IDrawerModel>
	{
	}
}
