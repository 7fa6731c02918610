/*
 * Equations-tab mode for statistics. Its expression type is None, and it picks the data context
 * from an equations-tab wrapper and the stats context from a graph-or-plot context.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	internal class StatsMode : EquationsTabMode
	{
		public override UserExpressionType ExpressionType
		{
			get {
				return UserExpressionType.None;
			}
		}

		public override EquationsTabModeEnum GetModeEnum()
		{
			return EquationsTabModeEnum.Stats;
		}

		public override string GetEncoding()
		{
			return "Stats";
		}

		protected override string GetListEntryHint()
		{
			return "histograms; scatter plots; regression";
		}

		protected override IEnumerable<string> CreateContextTitles()
		{
			return "Stats Context Title".ToList();
		}

		/// <summary>
		/// Stats has no function or variable names; both name lists throw, so callers must check
		/// the mode before asking.
		/// </summary>
		protected override IEnumerable<string> CreateFunctionNames()
		{
			throw new BreakingException();
		}

		protected override IEnumerable<string> CreateVariableNames()
		{
			throw new BreakingException();
		}

		public override IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext)
		{
			return wrapperContext.DataContext;
		}

		/// <summary>
		/// This overload takes a GraphOrPlotScreenContext, so the argument's static type decides
		/// which context is returned.
		/// </summary>
		public override IScreenContext GetScreenContext(GraphOrPlotScreenContext wrapperContext)
		{
			return wrapperContext.StatsContext;
		}
	}
}
