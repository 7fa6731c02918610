namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// What a screen context hangs under: a tab or another screen context.
	/// </summary>
	public interface IScreenContextParent
	{
	}
}
