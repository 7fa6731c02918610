using System;
using System.Linq;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// Non-generic base interface; it lets callers create a native view for any element without
    /// knowing the native output type.
    /// </summary>
    public interface INativeViewFactory<TRootNativeView, TRootNativeContainer>
    {
        /// <summary>
        /// For any element, even those where TNativeOutput is not known.  Normally, the TNativeOutput is
        /// determined by GetConstructor, but a generic element may return an object like a CompositeView.
        /// 
        /// This is also the only way to add transparent elements, since they don't use concrete native
        /// views, and wouldn't recognize the tree they derive from without this tree factory passing down
        /// its children. In some cases, it's also needed for non-generic elements if the element createss
        /// generic native elements as needed.
        /// </summary>
        TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent);

        /// <summary>
        /// The size the platform's own view would take for the element; NaN where it has none.
        /// </summary>
        System.Drawing.SizeF TryGetNativeSize(IElement element);
    }

    /// <summary>
    /// Typed factory; TNativeOutput must be both an INativeElement and a root view so it can go
    /// into the native tree.
    /// </summary>
    public interface INativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> : INativeViewFactory<TRootNativeView, TRootNativeContainer>
        where TRootNativeContainer : TRootNativeView
        where TElement : IElement
        where TNativeOutput : INativeElement, TRootNativeView
    {
        /// <summary>
        /// Returns a constructor mapping a model to an instance of a platform-specific class
        /// </summary>
        Func<TElement, TRootNativeContainer, TNativeOutput> GetConstructor();

        /// <summary>
        /// Creates the native view for the model element, with the specified native parent, but does not add it as a child for the root element.
        /// </summary>
        /// <remarks>
        /// This is useful for cases where we may need a native view that is not added to the native tree; 
        /// this is the case for some wrapper elements. This is also used internally by BaseView to derive
        /// the full native tree.
        /// </remarks>
        TNativeOutput CreateNativeView(TElement element, TRootNativeContainer nativeParent);
    }
}
