namespace Zenmerio.Calculator.Core
{
	public interface IScrollModel
	{
		/// <summary>
		/// Chooses whether scroll changes are animated.
		/// </summary>
		bool Animate { get; set; }
	}
}
