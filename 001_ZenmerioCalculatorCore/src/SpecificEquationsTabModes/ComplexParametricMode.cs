/*
 * Equations-tab mode for complex parametric equations: z is the only function name and t the only
 * variable, and the mode requires complex numbers.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class ComplexParametricMode : EquationsTabMode
	{
		protected override IEnumerable<string> CreateContextTitles()
		{
			// The titles run from the full name down to shorter forms.
			return new List<string> {
				"complex parametric equations",
				"complex parametric",
				"z parametric",
				"z param"
			};
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.ComplexParametric;
		}

		public override bool RequiresComplexNumbers()
		{
			return true;
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "z".ToList();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			return "t".ToList();
		}

		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Complex_Parametric;
			}
		}

		protected override string GetListEntryHint()
		{
			return "e.g. z(t)=te^(it)";
		}

		/// <summary>
		/// The encoding text matches the UserExpressionType member name.
		/// </summary>
		public override string GetEncoding()
		{
			return "Complex_Parametric";
		}

		/// <summary>
		/// Uses the same keyboard group as ParametricMode.
		/// </summary>
		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.EquationParametric;
		}
	}
}
