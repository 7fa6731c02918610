/*
 * Extension helpers for the native element tree. One returns an element's native children for a
 * tree walk. The other removes the native child whose model equals a given core element.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
    public static class INativeElementAdditions
    {
        public static ICollection<INativeElement> GetNativeElementChildrenForTreeWalk(this INativeElement This)
        {
            var children = This.GetNativeElementChildren();
            return children;
        }

        /// <summary>
        /// Goes through the native children in order. It removes the first one whose model equals
        /// coreChild and that is a TChild, then returns true. A match that is not a TChild is
        /// skipped. If nothing is removed, the result is false. At most one child is removed per
        /// call.
        /// </summary>
        public static bool RemoveNativeChildImplementation<TChild, TRootNativeContainer>(this INativeContainerElement<TChild, TRootNativeContainer> parent, IElement coreChild)
            where TChild : class
            where TRootNativeContainer : TChild
        {
            var nativeChildren = parent.GetNativeElementChildren();

            foreach (var nativeChild in nativeChildren)
            {
                var nchCore = nativeChild.GetModel();
                if (nchCore.Equals(coreChild))
                {
                    var nchNative = nativeChild as TChild;
                    if (nchNative != null)
                    {
                        parent.RemoveNativeChild(nchNative);
                        return true;
                    }
                }
            }
            
            return false;
        }
    }
}
