/*
 * Equations-tab mode for parametric equations: two function names, x and y, both of the one
 * variable t.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class ParametricMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Parametric;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.Parametric;
		}

		public override string GetEncoding()
		{
			return "Parametric";
		}

		protected override string GetListEntryHint()
		{
			// The hint shows both coordinate equations in one entry, separated by a comma.
			return "e.g. x(t)=sin(t), y(t)=2cos(t)";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return new List<string> {
				"Parametric Equations",
				"Parametric"
			};
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			// The only mode here with two function names, and both share the variable t.
			return new List<string> {
				"x",
				"y"
			};
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			return "t".ToList();
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			// Same keyboard group as ComplexParametricMode.
			return KeyboardGroups.EquationParametric;
		}
	}
}
