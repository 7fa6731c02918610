/*
 * Builds game equations list view models by passing the parent, items and selection handler
 * straight to the constructor, without setting a background colour.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.ListView.Factories;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListView.Factories
    {
    internal class GameEquationsListViewModelFactory : ListViewModelFactory<GameEquationsListViewModel>
        {
        public GameEquationsListViewModelFactory ()
            : base()
            {}

        public override GameEquationsListViewModel DoCreate (IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
            {
            return new GameEquationsListViewModel(parent, items, handler);
            }
        }
    }
