/*
 * Creates a scroll element with two levels of deferred construction. The scroll element receives a
 * factory that builds the wrapper from the scroll, and the wrapper receives the caller's factory
 * for the inner content, so each level is created with its container at hand.
 */
using System;

namespace Zenmerio.Common.Graphics.Framework
{
    public static class ScrollElements
    {
        public static ScrollElement<ScrollContentWrapperElement<TInnerContent>> Create<TInnerContent>(IElement parent, ScrollDirection direction, Func<ScrollContentWrapperElement<TInnerContent>, TInnerContent> createInnerContent) where TInnerContent : IElement
        {
            Func<ScrollElement<ScrollContentWrapperElement<TInnerContent>>, ScrollContentWrapperElement<TInnerContent>>
                createContent = (scr) => new ScrollContentWrapperElement<TInnerContent>(scr, createInnerContent);
            var scroll = new ScrollElement<ScrollContentWrapperElement<TInnerContent>>(parent, direction, createContent);
            return scroll;
        }
    }
}
