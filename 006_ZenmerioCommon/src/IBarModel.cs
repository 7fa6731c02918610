namespace Zenmerio.Common
{
	/// <summary>
	/// The model of a title bar or toolbar, which a BarElementFactory turns into an IBarElement.
	/// </summary>
	public interface IBarModel
	{
	}
}
