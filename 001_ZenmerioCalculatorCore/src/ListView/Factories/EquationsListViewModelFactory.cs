/*
 * Builds equations list view models from a parent element, items and a selection handler, and sets
 * each one's background to the equation-list colour before handing it back.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.ListView.Factories;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListView.Factories
    {
    class EquationsListViewModelFactory : ListViewModelFactory<EquationsListViewModel>
        {
        public EquationsListViewModelFactory ()
            : base()
            {}

        public override EquationsListViewModel DoCreate (Common.Graphics.IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
            {
            var result = new EquationsListViewModel(parent, items, handler);
            // Applied after construction, so the colour set here is the one the new model starts
            // with.
            result.SetBackgroundColor(CalculatorColors.EquationListBackground);
            return result;
            }
        }
    }
