/*
 * Concrete distribution getters, each binding a distribution name to the one argument count it
 * accepts, the names and restrictions of those parameters, and a Math.NET distribution
 * constructor. CreateParameterInfo returns a list only for that count and null otherwise. The base
 * class relies on this to find the minimum argument count and to reject other counts. The matching
 * CreateDistribution overload receives the arguments in the order the list names them, and
 * reorders or converts them where the Math.NET constructor expects something else.
 * GetVariableRestriction describes the range of the distribution's own variable and stays
 * unrestricted where it is not overridden.
 */
using System;
using System.Collections.Generic;

using MathNet.Numerics.Distributions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	#region concrete names

	internal class ExponentialGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "exponential";
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 1)
			{
				VariableInfo rate = VariableInfos.PositiveRate;
				info = new List<VariableInfo> { rate };
			}

			return info;
		}

		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.Positive;
		}

		/// <summary>
		/// The single parameter is the rate, which Math.NET's Exponential takes directly.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x)
		{
			return new Exponential(x);
		}
	}
	internal class FisherSnedecorGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Fisher-Snedecor";
		}

		/// <summary>
		/// Numerator then denominator degrees of freedom, passed in the same order the parameter
		/// list names them.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return new FisherSnedecor(x, y);
		}

		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.Positive;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				// These are named inline instead of taken from VariableInfos, so messages say
				// "numerator degrees of freedom" and "denominator degrees of freedom".
				VariableInfo numerator = new VariableInfo("numerator degrees of freedom", VariableRestrictions.Positive);
				VariableInfo denominator = new VariableInfo("denominator degrees of freedom", VariableRestrictions.Positive);
				info = new List<VariableInfo> { numerator, denominator };
			}

			return info;
		}
	}
	internal class GammaGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "gamma";
		}

		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.Positive;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				var shape = VariableInfos.PositiveShape;
				var scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { shape, scale };
			}

			return info;
		}

		/// <summary>
		/// The user gives shape and scale, but Math.NET's Gamma takes shape and rate, so the scale
		/// is inverted: shape 2 and scale 4 become Gamma(2, 0.25). y has already passed the
		/// positive check, so it is not zero here.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return new Gamma(x, 1 / y);
		}
	}
	internal class InverseGammaGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "inverse gamma";
		}

		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.Positive;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List< VariableInfo > info = null;
			if (nParameters == 2)
			{
				VariableInfo shape = VariableInfos.PositiveShape;
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { shape, scale };
			}

			return info;
		}

		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			// Math.NET's InverseGamma takes shape and scale in the same order as the parameter
			// list.
			return new InverseGamma(x, y);
		}
	}
	internal class LaplaceGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Laplace";
		}

		/// <summary>
		/// The variable may take any real value here, unlike the positive-only distributions.
		/// </summary>
		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.None;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				VariableInfo location = VariableInfos.AnyLocation;
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { location, scale };
			}

			return info;
		}

		/// <summary>
		/// Location then scale, the order Laplace(location, scale) takes.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return new Laplace(x, y);
		}
	}
	internal class LogNormalGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "log-normal";
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				VariableInfo location = VariableInfos.AnyLocation;
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { location, scale };
			}

			return info;
		}

		/// <summary>
		/// Location and scale are passed as LogNormal(mu, sigma), the mean and standard deviation
		/// of the logarithm. No variable restriction is overridden, so the variable stays
		/// unrestricted here.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return new LogNormal(x, y);
		}
	}
	internal class NormalGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "normal";
		}

		public override VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.None;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				// Uses its own names so messages speak of the mean and standard deviation instead
				// of location and scale.
				VariableInfo mean = new VariableInfo("mean", VariableRestrictions.None);
				VariableInfo stdDev = new VariableInfo("standard deviation", VariableRestrictions.Positive);
				info = new List<VariableInfo> { mean, stdDev };
			}

			return info;
		}

		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return new Normal(x, y);
		}
	}
	internal class ParetoGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Pareto";
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				VariableInfo shape = VariableInfos.PositiveShape;
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { shape, scale };
			}
			return info;
		}

		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			// The list is shape then scale, but Math.NET's Pareto takes scale first, so the
			// arguments are swapped: shape 3 and scale 2 build Pareto(2, 3).
			return new Pareto(y, x);
		}
	}
	internal class RayleighGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Rayleigh";
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 1)
			{
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { scale };
			}
			return info;
		}

		/// <summary>
		/// The single positive scale goes straight to Rayleigh.
		/// </summary>
		public override IUnivariateDistribution CreateDistribution(Double x)
		{
			return new Rayleigh(x);
		}
	}
	
	internal class StudentTGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Student's T";
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 1)
			{
				VariableInfo freedom = VariableInfos.PositiveFreedom;
				info = new List<VariableInfo> { freedom };
			}

			return info;
		}

		public override IUnivariateDistribution CreateDistribution(Double x)
		{
			// Only the degrees of freedom come from the user. Location is fixed at 0 and scale at
			// 1, giving the standard Student's t.
			return new StudentT(0, 1, x);
		}
	}
	internal class WeibullGetter : StatDistributionGetter
	{
		public override string GetDistributionName()
		{
			return "Weibull";
		}

		public override VariableRestriction GetVariableRestriction()
		{
			// The variable is limited to non-negative values, so 0 passes here, unlike under the
			// positive restriction used by exponential and gamma.
			return VariableRestrictions.NonNegative;
		}

		public override List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			List<VariableInfo> info = null;
			if (nParameters == 2)
			{
				VariableInfo shape = VariableInfos.PositiveShape;
				VariableInfo scale = VariableInfos.PositiveScale;
				info = new List<VariableInfo> { shape, scale };
			}
			return info;
		}

		public override IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			// Shape then scale, the order Weibull(shape, scale) takes.
			return new Weibull(x, y);
		}
	}

	#endregion
}
