/*
 * Extension methods on mutable native parents that add and remove native subtrees for model
 * elements. The add paths look up the parent's native tree factory and hand it the parent cast to
 * TRootNativeContainer. The bounded path prepares the element first and verifies its tree
 * afterwards.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
    public static class IMutableNativeElementParentAdditions
    {
        public static INativeElement AddNativeTree(this IMutableNativeElementParent parent, IElement coreChild, SizeF size)
        {
            var rect = size.ToRectangleF();
            return parent.AddNativeTree(coreChild, rect);
        }

        public static bool RemoveNativeChildImplementation<TRootNativeView, TRootNativeContainer>(this IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> parent, IElement coreChild)
            where TRootNativeView : class
            where TRootNativeContainer : TRootNativeView
        {
            foreach (var child in parent.GetNativeElementChildren())
            {
                // Matches by model Equals and skips null children and null models. Only the first
                // match that is also a TRootNativeView is removed, and false means nothing was
                // removed.
                if (child?.GetModel()?.Equals(coreChild) == true && child is TRootNativeView rootNativeChild)
                {
                    parent.RemoveNativeChild(rootNativeChild);
                    return true;
                }
            }

            return false;
        }

        public static void AddNativeChildImplementation<TRootNativeView, TRootNativeContainer>(this IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> parent, IElement coreChild)
            where TRootNativeContainer : class, TRootNativeView
        {
            var factory = parent.GetNativeTreeFactory();
            // The as cast gives null when the parent is not a TRootNativeContainer, and that null
            // goes to the factory.
            var container = parent as TRootNativeContainer;
            factory.CreateAndAddGenericNativeTree(coreChild, container);
        }

        public static TRootNativeView AddNativeTreeImplementation<TRootNativeView, TRootNativeContainer>(this IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> parent, IElement element, SizeF size)
            where TRootNativeContainer : class, TRootNativeView
        {
            var rect = size.ToRectangleF();
            return parent.AddNativeTreeImplementation(element, rect);
        }

        public static TRootNativeView AddNativeTreeImplementation<TRootNativeView, TRootNativeContainer>(this IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> parent, IElement element, RectangleF bounds)
            where TRootNativeContainer : class, TRootNativeView
        {
            // Display mode is set and any existing layout tree is cleared before the factory
            // builds views, so the new native tree is laid out for these bounds rather than from
            // earlier layout.
            element.SetDisplayMode(bounds);
            if (element.HasLayout)
            {
                element.ClearLayoutTree();
            }
            var factory = parent.GetNativeTreeFactory();
            var container = parent as TRootNativeContainer;
            var view = factory.CreateAndAddGenericNativeTree(element, container, bounds);

            element.VerifyTreeIntegrity();
            return view;

        }
    }
}
