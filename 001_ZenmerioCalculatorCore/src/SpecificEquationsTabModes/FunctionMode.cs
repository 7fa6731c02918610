/*
 * Equations-tab mode for ordinary functions y of x, graphed with y as a function of x on the
 * equation keyboard.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class FunctionMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Function;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.Function;
		}

		public override string GetEncoding()
		{
			// Same text as the Function member of UserExpressionType.
			return "Function";
		}

		protected override string GetListEntryHint()
		{
			return "e.g. y(x)=2x";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			// A single title with no shorter form, unlike the modes that list several.
			return "Functions".ToList();
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "y".ToList();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			return "x".ToList();
		}

		public override bool GraphsYAsAFunctionOfX()
		{
			return true;
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.Equation;
		}
	}
}
