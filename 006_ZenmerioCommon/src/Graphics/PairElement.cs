/*
 * Bordered element holding two typed children, each created by a factory that receives the pair as
 * its parent.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
    public class PairElement<TFirst, TSecond> : BorderedElement where TFirst: IElement where TSecond: IElement
    {
        public PairElement(IElement parent, Func<IElement, TFirst> background, Func<IElement, TSecond> foreground): base(parent)
        {
            // First is built before Second. Both factories run inside this constructor, while the
            // pair is still being constructed.
            First = background(this);
            Second = foreground(this); 
        }

        protected TSecond _Second { get; set; }
        protected TFirst _First { get; set; }

        public TFirst First
        {
            get => _First; 
            // Assignment goes through IElementAdditions.SetChildElement, which is given accessors
            // for the backing property, rather than setting _First directly.
            set => IElementAdditions.SetChildElement(this, value, () => _First, e => _First = e); 
        }

        public TSecond Second
        {
            get => _Second; 
            set => IElementAdditions.SetChildElement(this, value, () => _Second, e => _Second = e); 
        }

        /// <summary>
        /// Default children come in a fixed order: First, then Second.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return First; 
            yield return Second; 

        }
    }
}
