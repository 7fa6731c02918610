/*
 * Resolves a lowercase function name such as "normalcdf" into a statistics function. The name is
 * split into a distribution prefix and a statistic suffix. The prefix selects a newly created
 * distribution getter, and the suffix selects which wrapper function is built around it. An
 * unknown name at either step yields null instead of an exception.
 */
using System;
using static Zenmerio.Common.StringAdditions;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	internal static class StatFunctionLookups
	{

		/// <summary>
		/// Maps each statistic to the suffix it carries in a function name. Types without a suffix
		/// return null and are skipped by StatFunctionNamed.
		/// </summary>
		public static String GetNameSuffix(StatFunctionType type)
		{
			switch (type)
			{
				case StatFunctionType.PDF:
					return "pdf";
				case StatFunctionType.CDF:
					return "cdf";
				case StatFunctionType.Mean:
					return "mean";
				case StatFunctionType.Median:
					return "median";
				case StatFunctionType.Skewness:
					return "skewness";
				case StatFunctionType.StandardDeviation:
					return "stddev";
				case StatFunctionType.Variance:
					return "variance";
				case StatFunctionType.Entropy:
					return "entropy";
				default:
					return null;
			}
		}

		/// <summary>
		/// Keys are the distribution names with spaces and punctuation removed, such as
		/// "inversegamma" and "studentt". A new getter is created on each call, so each wrapper
		/// function gets its own instance and its own parameter cache.
		/// </summary>
		public static StatDistributionGetter DistributionNamed(string lowercaseDistributionName)
		{
			switch (lowercaseDistributionName)
			{
				case "beta":
					return new BetaGetter();
				case "cauchy":
					return new CauchyGetter();
				case "chi":
					return new ChiGetter();
				case "chisquared":
					return new ChiSquaredGetter();
				case "continuousuniform":
					return new ContinuousUniformGetter();
				case "erlang":
					return new ErlangGetter();
				case "exponential":
					return new ExponentialGetter();
				case "fisher":
					return new FisherSnedecorGetter();
				case "gamma":
					return new GammaGetter();
				case "inversegamma":
					return new InverseGammaGetter();
				case "laplace":
					return new LaplaceGetter();
				case "lognormal":
					return new LogNormalGetter();
				case "normal":
					return new NormalGetter();
				case "pareto":
					return new ParetoGetter();
				case "rayleigh":
					return new RayleighGetter();
				case "studentt":
					return new StudentTGetter();
				case "weibull":
					return new WeibullGetter();
				default:
					return null;
			}
		}

		public static IWrapperFunction StatFunction(string distributionName, StatFunctionType type)
		{
			var distribution = DistributionNamed(distributionName);
			IWrapperFunction functionToReturn = null;
			if (distribution != null)
			{
				// A statistic not listed here leaves the result null, the same result as an
				// unknown distribution.
				switch (type)
				{
					case StatFunctionType.PDF:
						functionToReturn = new PDFGeneric(distribution);
						break;
					case StatFunctionType.CDF:
						functionToReturn = new CDFGeneric(distribution);
						break;
					case StatFunctionType.Entropy:
						functionToReturn = new UnivariateDistributionEntropy(distribution);
						break;
					case StatFunctionType.Mean:
						functionToReturn = new UnivariateDistributionMean(distribution);
						break;
					case StatFunctionType.Median:
						functionToReturn = new UnivariateDistributionMedian(distribution);
						break;
					case StatFunctionType.Skewness:
						functionToReturn = new UnivariateDistributionSkewness(distribution);
						break;
					case StatFunctionType.StandardDeviation:
						functionToReturn = new UnivariateDistributionStandardDeviation(distribution);
						break;
					case StatFunctionType.Variance:
						functionToReturn = new UnivariateDistributionVariance(distribution);
						break;
				}
			}
			return functionToReturn;
		}

		public static IWrapperFunction StatFunctionNamed(string lowercaseFunctionName)
		{
			// Suffixes are tried in the enum's declared order, and the first one that ends the
			// name decides. If its prefix is not a known distribution, the method returns null at
			// once without trying other suffixes. For "gammamean", the suffix "mean" leaves
			// "gamma", giving a UnivariateDistributionMean over a GammaGetter.
			foreach (StatFunctionType functionType in Enum.GetValues(typeof(StatFunctionType)))
			{
				String suffix = GetNameSuffix(functionType);
				if ( !String.IsNullOrEmpty(suffix) )
				{
					if ( lowercaseFunctionName.EndsWithInvariant(suffix) )
					{
						Int32 length = lowercaseFunctionName.Length - suffix.Length;
						string distributionName = lowercaseFunctionName.Substring(0, length);
						return StatFunction(distributionName, functionType);
					}
				}
			}
			return null;
		}
	}
}
