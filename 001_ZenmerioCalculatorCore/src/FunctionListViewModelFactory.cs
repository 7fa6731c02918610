/*
 * Builds the list of rows for a function list screen and the screen context that shows that list.
 * GetListItems copies the list's children into a new List, so the inserts below leave
 * list.Children untouched. It then adds one extra row for two sources: an angle-unit settings row
 * for TRIG, or a "Days between dates" row for CNST. ListContext does not build the list itself. It
 * hands FunctionListContext a builder that produces the FunctionList from the source, the current
 * expression context, the requirements, and an expansion count computed once when the context is
 * created.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core
{
	static class FunctionListViewModelFactory
	{

		public static List<IListItem> GetListItems(FunctionList list, ICurrentExpressionContext currentExpressionContext, FunctionListSource source)
		{
			var items = list.Children.ToList();
			if (source == FunctionListSource.TRIG)
            {
				HackAddDegreesOrRadiansRow(items, currentExpressionContext);
            }
			else if (source == FunctionListSource.CNST)
            {
				HackAddDaysBetweenDatesRow(items, currentExpressionContext);
				CalculatorAppEnvironment.IsProCalculator();
			}
			return items;
		}

		public static IScreenContext ListContext(ICurrentExpressionContext currentExpressionContext, FunctionListSource source, Requirements metRequirements)
		{
            // This is computed once here. Every later run of buildList reuses this value.
            var expandTo = UserExpressionStoreConstants.NEquations(UserExpressionType.Function, false);
			Func<FunctionList> buildList = () =>
			{
				return FunctionListFactory.FromSource(source, currentExpressionContext, expandTo, metRequirements);
			};
			return new FunctionListContext(currentExpressionContext, source, buildList);
		}


		static void HackAddDegreesOrRadiansRow(List<IListItem> items, IGetWindowModel window)
        {
			// The settings row is marked as living in a list container, then placed first.
			var degreesOrRadsRow = SettingsListItems.AnglesRow(window.GetSettingsViaWM()) as KeyValueSettingsListItem;
			degreesOrRadsRow.ContainerContextType = ContainerContextType.List;
			items.Insert(0, degreesOrRadsRow);
		}
		static void HackAddDaysBetweenDatesRow(List<IListItem> items, ICurrentExpressionContext currentExpressionContext)
		{
			var daysBetweenDatesRow = ListItems.PushContext("Days between dates", () => new DaysBetweenDatesContext(currentExpressionContext));
			// Puts the row just before the last item. With 3 items it goes at index 2. With no
			// items it goes at index 0.
			var insertBefore = items.Count;
			var before = insertBefore == 0 ? insertBefore : insertBefore - 1;
			items.Insert(before, daysBetweenDatesRow);
		}
	}
}
