/*
 * Equations-tab mode for polar equations: r as a function of θ, on the polar equation keyboard.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class PolarMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Polar;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.Polar;
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			// The titles run from long to short, as in the other modes.
			return new List<string> {
				"Polar Equations",
				"Polar"
			};
		}

		protected override string GetListEntryHint()
		{
			return "e.g. r=10sin(5θ)";
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "r".ToList();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			// The variable name is the Greek letter θ, not a spelled-out name, so any text matched
			// against it must use that character.
			return "θ".ToList();
		}

		public override string GetEncoding()
		{
			return "Polar";
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.EquationPolar;
		}
	}
}
