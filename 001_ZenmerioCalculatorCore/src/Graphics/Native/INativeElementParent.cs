using System.Linq;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// A native view holding native children; the generic interface gives the factory that builds
    /// them. Adding and removing children after the build is IMutableNativeElementParent's.
    /// </summary>
    public interface INativeElementParent
    {
    }

    /// <summary>
    /// The constraint makes every root container also a root view, so a container can be added as a
    /// child of another container.
    /// </summary>
    public interface INativeElementParent<TRootNativeView, TRootNativeContainer> : INativeElementParent where TRootNativeContainer : TRootNativeView
    {
        /// <summary>
        /// Gives the factory used to build native containers for framework elements under this
        /// parent.
        /// </summary>
        INativeTreeFactory<TRootNativeView, TRootNativeContainer> GetNativeTreeFactory();
    }
}
