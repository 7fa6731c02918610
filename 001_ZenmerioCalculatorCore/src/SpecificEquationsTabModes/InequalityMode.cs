/*
 * Equations-tab mode for inequalities in x and y, named i, using the inequality keyboard group.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class InequalityMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Inequality;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			// The enum member Inequalities differs from the singular encoding text Inequality.
			return EquationsTabModeEnum.Inequalities;
		}

		public override string GetEncoding()
		{
			return "Inequality";
		}

		protected override string GetListEntryHint()
		{
			return "e.g. x≤2y+3";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return "Inequalities".ToList();
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "i".ToList();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			// Same two variables as ImplicitFunctionMode.
			return new List<string> {
				"x",
				"y"
			};
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.Inequality;
		}
	}
}
