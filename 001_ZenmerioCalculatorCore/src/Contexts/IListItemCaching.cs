/*
 * Fetches a list item by key, with a factory supplied for creating one.
 */
using Zenmerio.Calculator.Core.ListView;
using System;

namespace Zenmerio.Calculator.Core.Contexts
{
	public interface IListItemCaching
	{
		IListItem GetOrCreateListItem(string key, Func<IListItem> factory);
	}
}
