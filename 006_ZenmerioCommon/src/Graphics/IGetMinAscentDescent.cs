namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// The least ascent and descent a line holding this must leave room for.
	/// </summary>
	public interface IGetMinAscentDescent
	{
		float GetMinAscent();
		float GetMinDescent();
	}
}
