/*
 * Equations-tab mode for user constants named k, with no variables and the constant keyboard
 * group.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class MyConstantsMode : EquationsTabMode
	{
		/// <summary>
		/// Unlike the other equations-tab modes here, this one reports an editable title.
		/// </summary>
		public override bool HasEditableTitle()
		{
			return true;
		}

		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Constants;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.MyContstants;
		}

		public override string GetEncoding()
		{
			// The encoding is Constants, matching UserExpressionType.Constants.
			return "Constants";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return new List<string> {
				"My Constants",
				"Constants"
			};
		}

		protected override IEnumerable<string> CreateFunctionNames()
		{
			return "k".ToList();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			// An empty list, not null: constants take no variables.
			return new List<string>();
		}

		public override KeyboardGroup GetKeyboardGroup()
		{
			return KeyboardGroups.Constant;
		}
	}
}
