/*
 * Shows a list screen titled "Game history". It has a title element followed by one row for each
 * recorded turn of the function-guessing game, in the order of History. Each row gets a small
 * proportional padding and is wrapped as a concrete list item.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using System.Linq;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame;

namespace Zenmerio.Calculator.Core
{
	class GuessMyFunctionGameHistoryContext : ActionListScreenContext
	{
		public List<GuessMyFunctionGameTurnHistory> History { get; set; }
		public GuessMyFunctionGameHistoryContext(List<GuessMyFunctionGameTurnHistory> history)
		{
			History = history;
		}
		/// <summary>
		/// The elements are built eagerly when this is called. Only the wrapping into list items is
		/// deferred by Select.
		/// </summary>
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			var elements = new List<IElement>();
			var title = CalculatorListViewModels.GetGameHistoryTitleElement(null);
			elements.Add(title);

			foreach (var turn in History)
			{
				var element = new GameHistoryRowElement(null, turn);
				element.SetPadding(ThicknessF.ProportionalThicknessCM(0.2f, 0.1f, 0.2f, 0.1f));
				elements.Add(element);
			}
			return elements.Select(e => ListItems.Concrete(e));
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles("Game history");
		}
	}
}
