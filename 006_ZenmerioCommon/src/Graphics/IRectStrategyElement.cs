/*
 * Element that accepts an IChildRectStrategy for placing its child.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IRectStrategyElement : IElement
	{
		void SetRectStrategy(IChildRectStrategy strat);
	}
}
