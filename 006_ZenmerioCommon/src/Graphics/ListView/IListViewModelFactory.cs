/*
 * Builds a list view model under a parent from items and a selection handler.
 */
using System.Collections.Generic;
using Zenmerio.Common.Collections;

namespace Zenmerio.Common.Graphics.ListView
{
	public interface IListViewModelFactory
	{
		IListViewModel Create(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler);
	}
}
