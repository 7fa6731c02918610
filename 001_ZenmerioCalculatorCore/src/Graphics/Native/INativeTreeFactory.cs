using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// The container constraint matches the one on INativeElementParent, so the parent passed in is
    /// also a valid native view.
    /// </summary>
    public interface INativeTreeFactory<TRootNativeView, TRootNativeContainer> where TRootNativeContainer : TRootNativeView
    {
        /// <summary>
        /// Gets the native container for an BaseElement, then sets up its ancestors,
        /// reusing native containers for existing framework BaseElements.
        /// </summary>
        TRootNativeView GetNativeContainer(IElement element, TRootNativeContainer parent);
    }
}
