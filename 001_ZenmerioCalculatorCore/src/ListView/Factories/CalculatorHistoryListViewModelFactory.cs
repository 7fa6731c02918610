/*
 * Builds calculator list view models from a parent element, items and a selection handler, and
 * gives each the equation-list background colour before returning it.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListView.Factories
    {
    class CalculatorHistoryListViewModelFactory : ListViewModelFactory<CalculatorListViewModel>
        {
        public override CalculatorListViewModel DoCreate(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
            {
            var result = new CalculatorListViewModel(parent, items, handler);
            // The colour is applied here, so every model from this factory starts with the same
            // background.
            result.SetBackgroundColor(CalculatorColors.EquationListBackground);
            return result;
            }
        }
    }
