using System;
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.Native
{
    // the lowest level superclass of view factories. Is not aware of the types of the target element or the types of the output native view
    // The way it really works is that we have a side channel where we can say "the systems root view will be able to contain these types of views"
    public abstract class NativeViewFactory<TRootNativeView, TRootNativeContainer>
        :
        INativeViewFactory<TRootNativeView, TRootNativeContainer>
        where TRootNativeContainer : TRootNativeView
    {
        // the way to create native views without knowing the types (think "put this view in a container")
        public abstract TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent);

        /// <summary>
        /// NaN means no native size is known, and callers should fall back to the model size.
        /// </summary>
        public virtual SizeF TryGetNativeSize(IElement element)
        {
            // you should override this, since we can never match up the typed version of it unless you arrange to create
            //  the lookup dictionary in the constructor for the class that actually does the typing
            return SizeFAdditions.NaN;
        }
    }

    public abstract class NativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> :
        NativeViewFactory<TRootNativeView, TRootNativeContainer>,
        INativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput>
        where TRootNativeContainer : TRootNativeView
        where TElement : IElement
        where TNativeOutput : TRootNativeView, INativeElement
    {
        // The most natural way to use this is to create a new native object TNativeOutput, but some NativeFactory implementations 
        //  need more flexibility than this.
        // if you want to do something else just override this
        public abstract Func<TElement, TRootNativeContainer, TNativeOutput> GetConstructor();

        // if you want to do something else, just override it
        public virtual TNativeOutput CreateNativeView(TElement element, TRootNativeContainer nativeParent)
        {
            var constructor = this.GetConstructor();
            return constructor(element, nativeParent);
        }

        public override TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent)
        {
            // Throws InvalidCastException when the element is not a TElement.
            var convertedElement = (TElement)element;
            var nativeView = this.CreateNativeView(convertedElement, nativeParent);
            // Each new native view is registered with its model before it is returned to the
            // caller.
            element.RegisterNativeElement(nativeView);
            return (TRootNativeView)nativeView;
        }


    }

    // instantiate this if you just need a place holder that you don't know how to create yet
    public class UnimplementedNativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> : 
        NativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> 
        where TRootNativeContainer : TRootNativeView
        where TElement : IElement
        where TNativeOutput : TRootNativeView, INativeElement
    {
        public override Func<TElement, TRootNativeContainer, TNativeOutput> GetConstructor()
        {
            // Any attempt to create through this placeholder throws.
            throw new Debugging.BreakingException();
        }

        public UnimplementedNativeViewFactory() { }
    }
}
