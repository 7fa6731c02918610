/*
 * Builds ManagedList instances over IListItem with no-op prep and act callbacks and a reset that
 * clears each item's existing element layout. The same list can also be wrapped in
 * ManagedListWithUpdates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Collections
{
    public static class ManagedLists
    {
        //-----------------------------------------------------------------------
        public static ManagedList<IListItem> DefaultManagedList(IEnumerable<IListItem> items = null)
        {
            // ToList copies the items into a new list, so later changes to the passed sequence do
            // not reach the payload. A null argument gives an empty list.
            var list = items == null ? new List<IListItem>() : items.ToList();
            var ret = new ManagedList<IListItem>(ActionFactory.TypedNoOp2, ActionFactory.TypedNoOp2, ManagedLists.DefaultResetOperator, list);
            return ret;
        }

        //-----------------------------------------------------------------------
        public static ManagedListWithUpdates<IListItem> DefaultManagedListWithUpdates(IEnumerable<IListItem> items = null)
        {
            var ret = new ManagedListWithUpdates<IListItem>(DefaultManagedList(items));
            return ret;
        }

        //-----------------------------------------------------------------------
        public static Action<IListItem> DefaultResetOperator
        {
            get
            {
                return (item) =>
                {
                    // Items with no existing element are skipped; the reset never creates one.
                    var element = item.GetExistingElement();
                    if(element == null)
                    {
                        return;
                    }

                    element.ClearLayoutTree(ElementChildTypes.All);
                };
            }
        }

        //-----------------------------------------------------------------------
        public static Action<IListItem> EmptyOperator
        {
            get
            {
                // Each read returns a new delegate that ignores its item.
                return (item) =>
                {
                };
            }
        }
    }
}
