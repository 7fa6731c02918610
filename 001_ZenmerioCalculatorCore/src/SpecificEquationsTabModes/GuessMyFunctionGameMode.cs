/*
 * Equations-tab mode for a guess-my-function game. It matches FunctionMode in its names (y of x),
 * its keyboard and its graphing of y against x. It differs in taking its screen context from the
 * wrapper's GameContext and in titling the left button Options.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class GuessMyFunctionGameMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.Guess_My_Function_Game;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.GuessMyFunctionGame;
		}

		protected override string GetListEntryHint()
		{
			// Unlike the other modes' hints, this one describes the task instead of giving an
			// example expression.
			return "guess a function from its graph and table";
		}

		public override string GetEncoding()
		{
			return "Guess_My_Function_Game";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return new List<string> {
				"Mystery Function",
				"Mystery"
			};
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

		/// <summary>
		/// Sends this mode to the wrapper's game screen instead of the base choice.
		/// </summary>
		public override IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext)
		{
			return wrapperContext.GameContext;
		}

		public override string GetLeftButtonTitle()
		{
			return "Options";
		}
	}
}
