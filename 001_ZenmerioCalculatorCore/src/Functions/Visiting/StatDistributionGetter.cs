/*
 * Base class for calculator functions that take one or two numeric parameters and return a wrapped
 * Math.NET univariate distribution instead of a number. A subclass describes its parameters with
 * CreateParameterInfo for the argument count it accepts, and builds the distribution in the
 * matching CreateDistribution overload. Fx and Fxx check the arguments against those descriptions,
 * build the distribution, and set either a UnivariateDistributionWrapper result or an error
 * message. Parameter descriptions are cached per instance and rebuilt whenever a different count
 * is requested.
 */
using System;
using System.Collections.Generic;

using MathNet.Numerics.Distributions;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	// All subclasses are in StatDistributionGetters
	internal abstract class StatDistributionGetter : UnwrappingFunction
	{
		#region various parent-determined methods

		public abstract string GetDistributionName();

		public virtual VariableRestriction GetVariableRestriction()
		{
			return VariableRestrictions.None;
		}

		/// <summary>
		/// The distribution's own input is described as a parameter named "variable". It carries
		/// the subclass's restriction, which is unrestricted unless overridden.
		/// </summary>
		public VariableInfo GetVariableInfo()
		{
			var restriction = GetVariableRestriction();
			return new VariableInfo("variable", restriction);
		}

		#endregion

		public override string GetParserName()
		{
			return GetDistributionName();
		}

		public override string FunctionName => GetDistributionName();

		/// <summary>
		/// Lists every parameter with its requirement. For the normal getter this gives "The normal
		/// distribution requires a real mean parameter and a positive standard deviation
		/// parameter." If the list length differs from MinimumNumberOfArguments, the base message
		/// is used instead.
		/// </summary>
		protected override string DefaultErrorMessage()
		{
			Int32 min = MinimumNumberOfArguments;
			List<VariableInfo> info = CreateParameterInfo(min);
			if (info.Count != min)
			{ return base.DefaultErrorMessage(); }
			string distributionName = GetDistributionName();
			string rv = $"The {distributionName} distribution requires a ";
			for (Int32 i = 0; i < min; i++)
			{
				string description = info[i].GetPassDescription();
				rv += description;
				rv += " parameter";
				if (i < (min - 1))
				{ rv += " and a "; }
			}
			rv += ".";
			return rv;
		}

		#region various argument parsing

		/// <summary>
		/// Holds the list most recently built by CreateParameterInfo, so only one argument count is
		/// cached at a time.
		/// </summary>
		private List<VariableInfo> _CacheParameters { get; set; }

		/// <summary>
		/// Subclasses return the descriptions for the given argument count, or null for counts they
		/// do not accept. The base throws, so every getter must override this before GetParameters
		/// or MinimumNumberOfArguments is used.
		/// </summary>
		public virtual List<VariableInfo> CreateParameterInfo(Int32 nParameters)
		{
			throw new BreakingException();
		}
		public List<VariableInfo> GetParameters(Int32 nParameters)
		{
			// A null cache, or one of a different length, triggers a rebuild. A null answer is
			// stored as null, so unsupported counts are rebuilt on every call.
			if (_CacheParameters?.Count != nParameters)
			{ _CacheParameters = CreateParameterInfo(nParameters); }
			return _CacheParameters;
		}
		/// <summary>
		/// Returns the failing parameter's requirement. When nothing fails, or the getter has no
		/// one-parameter description, it returns the generic parameter list.
		/// </summary>
		public string CreateErrorMessage(Double x)
		{
			List<VariableInfo> info = GetParameters(1);
			string errorMsg = null;
			if (info != null)
			{ errorMsg = info[0].GetErrorMessage(x, this); }
			if (errorMsg == null)
			{ errorMsg = DefaultErrorMessage(); }
			return errorMsg;
		}
		public string CreateErrorMessage(Double x, Double y)
		{
			List<VariableInfo> info = GetParameters(2);
			string errorMsg = null;
			// x is checked before y, so only the first failure is reported.
			if (info?.Count == 2)
			{
				errorMsg = info[0].GetErrorMessage(x, this);
				VariableInfo yInfo = info[1];
				if (errorMsg == null)
				{ errorMsg = yInfo.GetErrorMessage(y, this); }
			}
			if (errorMsg == null)
			{ errorMsg = DefaultErrorMessage(); }
			return errorMsg;
		}

		public virtual IUnivariateDistribution CreateDistribution(Double x)
		{
			return null;
		}
		public virtual IUnivariateDistribution CreateDistribution(Double x, Double y)
		{
			return null;
		}
		#endregion

		#region various equation solvers
		protected UnivariateDistributionWrapper CreateDistributionWrapper(IUnivariateDistribution distribution)
		{
			var displayName = GetDistributionName();
			return new UnivariateDistributionWrapper(distribution, displayName);
		}
		protected Boolean ParameterIsValid(Double x)
		{
			List<VariableInfo> info = GetParameters(1);
			if (info?.Count == 1)
			{
				if (info[0].Passes(x))
				{ return true; }
			}

			return false;
		}
		protected Boolean ParametersAreValid(Double x, Double y)
		{
			List<VariableInfo> info = GetParameters(2);
			Boolean valid = false;
			if (info?.Count == 2)
			{
				if (info[0].Passes(x))
				{
					if (info[1].Passes(y))
					{ valid = true; }
				}
			}

			return valid;
		}

		protected override void Fx(Double x)
		{
			IUnivariateDistribution distribution = null;
			if (ParameterIsValid(x))
			{
				distribution = CreateDistribution(x);
				// A valid parameter can still produce no distribution if the subclass does not
				// override this overload of CreateDistribution. That case ends as an error instead
				// of a null result.
				if (distribution == null)
				{
					string errorMsg = CreateErrorMessage(x);
					_SetError(errorMsg);
					return;
				}
				var wrapper = CreateDistributionWrapper(distribution);
				_SetResultWrapper(wrapper);
				return;
			}
			string error = CreateErrorMessage(x);
			_SetError(error);
		}
		protected override void Fxx(Double x, Double y)
		{
			IUnivariateDistribution distribution = null;
			if (ParametersAreValid(x, y))
			{
				distribution = CreateDistribution(x, y);
				if (distribution == null)
				{
					string errorMsg = CreateErrorMessage(x, y);
					_SetError(errorMsg);
					return;
				}
				var wrapper = CreateDistributionWrapper(distribution);
				_SetResultWrapper(wrapper);
				return;
			}
			string error = CreateErrorMessage(x, y);
			_SetError(error);
		}
		public override Int32 MinimumNumberOfArguments
		{
			get
			{
				// Probes argument counts 0 to 3 and returns the first one the subclass describes:
				// 1 for a one-parameter getter, 2 for a two-parameter one. 5 means none matched.
				// Each probe goes through GetParameters, so it replaces the cache.
				for (Int32 i = 0; i < 4; ++i)
				{
					if (GetParameters(i) != null)
					{ return i; }
				}
				return 5;
			}
		}
		#endregion
	}
}
