/*
 * Builds a plain ListViewModel from the parent, items and selection handler, with nothing added
 * beyond the base factory's DoCreate hook.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.ListView.Factories
{
    public class DefaultFactory: ListViewModelFactory<ListViewModel>
    {
        public DefaultFactory() {}
        public override ListViewModel DoCreate(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
        {
            return new ListViewModel(parent, items, handler);
        }
    }
}
