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
        /// Builds the native tree for an element under parent and adds it there, reusing native
        /// containers for existing framework elements; with bounds, the tree is laid out in them.
        /// </summary>
        TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer parent);
        TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer parent, System.Drawing.RectangleF bounds);
    }
}
