/*
 * Settable x and y extents of a graph, held as doubles.
 */
namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IGraphBounds
	{
		double XMin { get; set; }
		double XMax { get; set; }
		double YMin { get; set; }
		double YMax { get; set; }
	}
}
