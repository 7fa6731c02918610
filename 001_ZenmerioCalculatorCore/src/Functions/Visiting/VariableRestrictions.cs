/*
 * Defines the value restrictions that distribution parameters are checked against, with one shared
 * instance of each. A restriction supplies a test, a phrase that follows "must" when a value
 * fails, and a short description used when listing requirements. The base class combines the test
 * and the failing phrase, so GetErrorMessage returns null for any passing value.
 */
using System;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	internal static class VariableRestrictions
	{
		public static VariableRestriction None { get; } = new UnrestrictedVariable();
		public static VariableRestriction Positive { get; } = new PositiveVariable();
		public static VariableRestriction NonNegative { get; } = new NonNegativeVariable();
		public static VariableRestriction Integer { get; } = new IntegerVariable();
		public static VariableRestriction PositiveInteger { get; } = new PositiveIntegerVariable();
		public static VariableRestriction NonNegativeInteger { get; } = new NonNegativeIntegerVariable();
		public static VariableRestriction Probability { get; } = new ProbabilityVariableRestriction();
	}
	internal class IntegerVariable : VariableRestriction
	{
		public override Boolean Passes(Double parameterValue)
		{
			// A value counts as an integer when truncating it to Int32 leaves it unchanged: 3.0
			// passes, while 2.5 truncates to 2 and fails. NaN never compares equal, so it fails.
			return parameterValue == (Int32)parameterValue;
		}

		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "be an integer";
		}

		public override String GetPassDescription(String name)
		{
			return "integer " + name;
		}
	}
	internal class NonNegativeIntegerVariable : VariableRestriction
	{
		public override Boolean Passes(Double parameterValue)
		{
			// Both the integer test and the sign test must hold: 0 passes, while −1 and 0.5 fail.
			if (parameterValue == (Int32)parameterValue)
			{
				if (parameterValue >= 0)
				{ return true; }
			}
			return false;
		}

		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "be a non-negative integer";
		}

		public override String GetPassDescription(String name)
		{
			return "non-negative integer " + name;
		}
	}

	internal class NonNegativeVariable : VariableRestriction
	{
		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "not be negative";
		}

		public override String GetPassDescription(String name)
		{
			return "non-negative " + name;
		}

		public override Boolean Passes(Double parameterValue)
		{
			// Zero passes. NaN fails because every comparison with NaN is false.
			return parameterValue >= 0;
		}
	}
	

	internal class PositiveIntegerVariable : VariableRestriction
	{
		public override Boolean Passes(Double parameterValue)
		{
			// Uses the same integer test as IntegerVariable, then requires a value strictly above
			// zero, so 0 fails.
			if (parameterValue == (Int32)parameterValue)
			{
				return parameterValue > 0;
			}
			return false;
		}

		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "be a positive integer";
		}

		public override String GetPassDescription(String name)
		{
			return "positive integer " + name;
		}
	}
	internal class PositiveVariable : VariableRestriction
	{
		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "be positive";
		}

		public override String GetPassDescription(String name)
		{
			return "positive " + name;
		}

		public override Boolean Passes(Double parameterValue)
		{
			// Strictly greater than zero, so 0 and NaN fail.
			return parameterValue > 0;
		}
	}
	internal class ProbabilityVariableRestriction : VariableRestriction
	{
		public override Boolean Passes(Double parameterValue)
		{
			// Both ends are included, so 0 and 1 pass.
			return parameterValue >= 0 && parameterValue <= 1;
		}

		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "be a probability between 0 and 1";
		}
		public override String GetPassDescription(String name)
		{
			// Here the name comes first, so a parameter named "p" is described as "p between 0 and
			// 1".
			return name + " between 0 and 1";
		}
	}

	internal class UnrestrictedVariable : VariableRestriction
	{
		public override Boolean Passes(Double parameterValue)
		{
			// Every value passes, including NaN and infinities, so the empty failing phrase below
			// is never reached through GetErrorMessage.
			return true;
		}

		protected override String GetFailingErrorMessage(Double parameterValue)
		{
			return "";
		}

		public override String GetPassDescription(String name)
		{
			// Unrestricted parameters are listed as "real", as in "real mean".
			return "real " + name;
		}
	}
	internal abstract class VariableRestriction
	{
		/// <summary>
		/// Supplies the phrase that completes "must …" in VariableInfo's sentence. It is called
		/// only for values that fail Passes.
		/// </summary>
		protected abstract String GetFailingErrorMessage(Double parameterValue);

		/// <summary>If a variable doesn't pass a restriction, return a string describing the passage requirement.  Else return null.</summary>
		public String GetErrorMessage(Double parameterValue)
		{
			Boolean passes = Passes(parameterValue);
			string rv = null;
			if (!passes)
			{ rv = GetFailingErrorMessage(parameterValue); }
			return rv;
		}
		/// <summary>If the value passes the restriction, <code>true</code>.  Else <code>false</code>.</summary>
		public abstract Boolean Passes(Double parameterValue);
		/// <summary>Returns a succinct string describing a requirement that is met.</summary>
		/// <remarks>Used to print "<see cref="Passes(Double)">Passes</see> this description."
		/// For example, "Requires 1 *X* parameter." or "Requires a *X*.</remarks>
		public abstract String GetPassDescription(String name);
	}
}
