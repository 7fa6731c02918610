/*
 * Describes a named distribution parameter and the restriction its value must meet, and turns a
 * failing value into a sentence naming the parameter and the distribution. VariableInfos holds the
 * shared descriptions that several getters reuse.
 */
using System;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	internal static class VariableInfos
	{
		/// <summary>
		/// Each of these instances is shared by every getter that uses it, and their properties are
		/// settable, so changing one alters the messages of all those distributions.
		/// </summary>
		public static VariableInfo AnyLocation { get; } = new VariableInfo("location", VariableRestrictions.None);
		public static VariableInfo PositiveFreedom { get; } = new VariableInfo("freedom", VariableRestrictions.Positive);
		public static VariableInfo PositiveRate { get; } = new VariableInfo("rate", VariableRestrictions.Positive);
		public static VariableInfo PositiveScale { get; } = new VariableInfo("scale", VariableRestrictions.Positive);
		public static VariableInfo PositiveShape { get; } = new VariableInfo("shape", VariableRestrictions.Positive);
		public static VariableInfo PositiveIntegerShape { get; } = new VariableInfo("shape", VariableRestrictions.PositiveInteger);
	}
	internal class VariableInfo
	{
		public string Name { get; set; }
		public VariableRestriction Restriction { get; set; }
		public VariableInfo(string name, VariableRestriction restriction)
		{
			Name = name;
			Restriction = restriction;
		}
		/// <summary>
		/// Returns null when the value passes. Otherwise, a scale of −1 for the gamma getter, for
		/// example, gives "The scale of the gamma distribution must be positive."
		/// </summary>
		public string GetErrorMessage(double value, StatDistributionGetter getter)
		{
			string message = null;
			var restriction = Restriction;
			if ( !restriction.Passes(value) )
			{
				string distribution = getter.GetDistributionName();
				string parameter = Name;
				string requirement = restriction.GetErrorMessage(value);
				message = $"The {parameter} of the {distribution} distribution must {requirement}.";
			}
			return message;
		}
		public Boolean Passes(Double value)
		{
			return Restriction.Passes(value);
		}
		public string GetPassDescription()
		{
			string name = Name;
			return Restriction.GetPassDescription(name);
		}
	}
}
