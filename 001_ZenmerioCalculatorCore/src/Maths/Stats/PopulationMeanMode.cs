/*
 * Source of the population mean: unknown, the sample mean, or a given value.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	public enum PopulationMeanMode
	{
		Unknown,
		UseSampleMean,
		Value
	}
}
