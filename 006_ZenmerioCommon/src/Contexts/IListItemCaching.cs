/*
 * Keyed list-item cache: get an item or create it with the factory; it can also be cleared.
 */
using Zenmerio.Common.Graphics.ListView;
using System;

namespace Zenmerio.Common.Contexts
{
    public interface IListItemCaching : IClearCache
    {
        IListItem GetOrCreateListItem(string key, Func<IListItem> factory);
    }
}
