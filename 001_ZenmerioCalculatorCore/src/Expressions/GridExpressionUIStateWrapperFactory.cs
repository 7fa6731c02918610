/*
 * Turns a list wrapper into a grid of text states. This happens only when the wrapper converts to
 * a wrapper matrix whose entries are all non-null and none is itself a list. Otherwise, and for a
 * null wrapper, the result is null.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	class GridExpressionUIStateWrapperFactory
		: ExpressionUIStateWrapperFactory
	{
		public override IExpressionUIState FromWrapper(
			IWrapper wrapper,
			IGetWindowModel window)
		{
			var listWrapper = wrapper?.ToListWrapper();

			var wrappedGrid = listWrapper?.ToWrapperMatrix(true);
			var hasAllEntries = false;
			ConcreteExpressionUIStateGrid output = null;

			if (wrappedGrid != null)
			{
				hasAllEntries = true;
				foreach (var outerRow in wrappedGrid)
				{
					foreach (var entry in outerRow)
					{
						if (entry == null || entry.IsListWrapper())
						{
							hasAllEntries = false;
							// The break leaves only the inner loop; the outer loop keeps running,
							// but hasAllEntries cannot become true again.
							break;
						}
					}
				}
			}
			if (hasAllEntries)
			{
				var innerFactory = ExpressionUIStateWrapperFactories.Text;
				var grid =
					wrappedGrid?.NestedApply(
						(w) => innerFactory.FromWrapper(w, window),
						(s) => s == null
					);
				if (grid != null)
				{
					output =
						new ConcreteExpressionUIStateGrid(grid);
				}
			}
			return output;
		}
	}
}
