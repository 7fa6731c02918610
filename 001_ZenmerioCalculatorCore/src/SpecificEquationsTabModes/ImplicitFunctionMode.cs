/*
 * Equations-tab mode for implicit relations in x and y, named f and entered on the XY equation
 * keyboard.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class ImplicitFunctionMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Implicit_Function;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			// The enum member is ImplicitFunctions but the encoding text is Implicit_Function, so
			// the two strings are not interchangeable.
			return EquationsTabModeEnum.ImplicitFunctions;
		}

		public override string GetEncoding()
		{
			return "Implicit_Function";
		}

		protected override string GetListEntryHint()
		{
			return "e.g. x^2+2y^2=50";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return new List<string> {
				"Implicit Functions",
				"Implicit"
			};
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "f".ToList();
		}

		/// <summary>
		/// Two variables, unlike the one-variable function modes.
		/// </summary>
		protected override IEnumerable<string> CreateVariableNames()
		{
			return new List<string> {
				"x",
				"y"
			};
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.EquationXY;
		}
	}
}
