/*
 * Builds the function-picker screen and the rows it lists. ListContext builds a function list for
 * the given source, using the number of user function equations and the met requirements, and
 * wraps it in a FunctionListContext. GetListItems copies a list's children and, based on the
 * source, adds one extra row: an angle-unit setting at the top for TRIG, or an entry at the end
 * that opens a days-between-dates screen for CNST. Other sources return the children unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core
{
	internal static class FunctionListViewSectionModelFactory
	{
		public static List<IListItem> GetListItems(FunctionList list, ICurrentExpressionContext currentExpressionContext, FunctionListSource source) {
			var settings = list.Children;
			// ToList makes a new list, so inserting rows leaves the FunctionList's own children
			// untouched.
			var listItems = settings.ToList();
			switch (source) {
				case FunctionListSource.TRIG:
					HackAddDegreesOrRadiansRow(listItems);
					break;
				case FunctionListSource.CNST:
					HackAddDaysBetweenDatesRow(listItems, currentExpressionContext);
					break;
				default: break;
			}
			return listItems;
		}

		public static IScreenContext ListContext(ICurrentExpressionContext currentExpressionContext, FunctionListSource source, Requirements metRequirements) {
			var numEq = Calculator.Core.Expressions.UserExpressionStoreConstants.NEquations(UserExpressionType.Function);
			var flist = FunctionListFactory.FromSource(source, numEq, metRequirements);
			var context = new Contexts.FunctionListContext(currentExpressionContext, flist, source);
			return context;
		}

		static void HackAddDegreesOrRadiansRow(List<IListItem> items) {
			var settings = Settings.S;
			var angleInfo = SettingsListItemFactory.AnglesRow(settings);
			var kv = angleInfo as KeyValueSettingsListItem;
			// The row is marked as living in a list container, since it is shown among the
			// function rows rather than on a settings screen.
			kv.ContainerContextType = ListView.ContainerContextType.List;
			// Index 0 places the angle unit above all the function rows.
			items.Insert(0, kv);
		}

		static void HackAddDaysBetweenDatesRow(List<IListItem> items, ICurrentExpressionContext currentExpressionContext) {
			// The lambda creates a new DaysBetweenDatesContext each time it runs, passing along
			// the captured current expression context.
			var daysInfo = new SettingsUI.PushContextSettingsListItem("Days between dates", () => new Contexts.DaysBetweenDatesContext(currentExpressionContext));

			items.Add(daysInfo);
		}

		static void HackAddConstantsRow(List<IListItem> items, ICurrentExpressionContext currentExpressionContext) {
			var constInfo = new SettingsUI.PushContextSettingsListItem("My constants", () => new Contexts.MyConstantsContext(currentExpressionContext));

			items.Add(constInfo);
		}

	}
}
