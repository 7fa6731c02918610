namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view that takes its element's invalidations: they gather in PendingInvalidations
	/// until the main thread applies them to the view.
	/// </summary>
	public interface INativeInvalidate : IInvalidate
	{
		InvalidationType PendingInvalidations { get; set; }
	}
}
