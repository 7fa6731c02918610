/*
 * Kind of variance to compute: raw, sample or population.
 */
namespace Zenmerio.Calculator.Core.Maths.Stats
{
	enum VarianceType 
	{ 
		Raw, 
		Sample, 
		Population 
	}
}
