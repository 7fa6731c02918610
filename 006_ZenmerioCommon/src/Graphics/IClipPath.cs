namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Returns false when nothing was clipped, so callers know the context is unchanged.
	/// </summary>
	public interface IClipPath
	{
		/// <summary>
		/// Return true if we did clip, else false
		/// </summary>
		/// <param name="g">Graphics context</param>
		bool CallClipToPath(GraphicsContext g);
	}
}
