/*
 * Builds a ListElement under a parent and adds children to it in the order the factory enumerates
 * them. The factory receives the new list itself, so each child can be created with the list as
 * its parent.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Framework
{
    public static class ListElements
    {
        public static ListElement<TChild> Create<TChild>(IElement parent, Func<ListElement<TChild>, IEnumerable<TChild>> createChildren) where TChild : IElement
        {
            var list = new ListElement<TChild>(parent);
            var children = createChildren(list);
            foreach (var child in children)
            {
                list.Add(child);
            }
            return list;
        }

        public static ListElement<TChild> Create<TChild>(IElement parent, IEnumerable<TChild> children) where TChild : IElement
        {
            // Wraps the ready-made sequence in a factory that ignores the list, so the sequence is
            // enumerated once inside the other overload.
            return Create<TChild>(parent, (p) =>  children);
        }
    }
}
