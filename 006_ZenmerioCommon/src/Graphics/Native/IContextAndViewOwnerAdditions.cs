/*
 * Extension methods that give a context-and-view owner a lazily built content view.
 * CheckForContentView creates the view only when none is held and the owner's bounds pass IsSane,
 * by asking the screen context for its window element and building that element's native tree into
 * the owner. OnResume resumes the screen context, drops the held view on a full reload, and then
 * calls CheckForContentView so a fresh view is built in its place.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Graphics.Native
{
    public static class IContextAndViewOwnerAdditions
    {
        public static TRootNativeView CreateContentView<TRootNativeView, TRootNativeContainer>(this IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> owner, IElement element, RectangleF bounds)
            where TRootNativeView : class
            where TRootNativeContainer : class, TRootNativeView
        {
            return owner.AddNativeTreeImplementation(element, bounds);
        }

        public static TView CreateContentView<TView, TRootNativeView, TRootNativeContainer>(this IContextAndElementViewOwner<TView, TRootNativeView, TRootNativeContainer> owner, RectangleF frame)
            where TView : class, TRootNativeContainer, IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
            where TRootNativeView : class
            where TRootNativeContainer : class, TRootNativeView
        {
            var screenContext = owner.GetScreenContext();
            var metadata = AppEnvironment.DefaultScreenElementMetadata;
            var element = screenContext.GetWindowElement(metadata);
            // The cast needs the owner to implement IMutableNativeElementParent as well, or it
            // throws InvalidCastException. It also selects the element-and-bounds overload above,
            // which builds the tree through AddNativeTreeImplementation.
            var nativeElement = ((IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>)owner).CreateContentView(element, frame);
            return AnyType.Cast<TRootNativeView, TView>(nativeElement, ErrorHandling.Exception);
        }

        public static void OnResume<TView, TRootNativeView, TRootNativeContainer>(this IContextAndElementViewOwner<TView, TRootNativeView, TRootNativeContainer> owner, ReloadType reload)
            where TView : class, TRootNativeContainer, IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
            where TRootNativeView : class
            where TRootNativeContainer : class, TRootNativeView
        {
            IScreenContextAdditions.Resume(owner.GetScreenContext());
            switch (reload)
            {
                case ReloadType.Full:
                    // Clearing ContentView here is what forces the CheckForContentView call below
                    // to build a new view; other reload types keep the existing one.
                    if (owner.ContentView != null)
                    {
                        owner.ContentView = null;
                    }
                    break;
            }

            owner.CheckForContentView();

        }

        public static TView CheckForContentView<TView, TRootNativeView, TRootNativeContainer>(this IContextAndElementViewOwner<TView, TRootNativeView, TRootNativeContainer> owner)
            where TView : class, TRootNativeContainer, IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
            where TRootNativeView : class
            where TRootNativeContainer : class, TRootNativeView
        {
            var contentView = owner.ContentView;
            if (contentView == null)
            {
                var frame = owner.GetBounds();
                // With bounds that fail IsSane nothing is created and null is returned, so a later
                // call can try again.
                if (frame.IsSane())
                {
                    contentView = owner.CreateContentView(frame);
                    owner.ContentView = contentView;
                }
            }

            return contentView;
        }
    }
}
