using System.Linq;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// The IElement overloads speak in framework elements. The generic interface adds overloads
    /// that take platform views directly.
    /// </summary>
    public interface INativeElementParent
    {
        /// <summary>
        /// Adds a corresponding object to the native children.
        /// </summary>
        /// <param name="coreChild">The core child.</param>
        void AddNativeChild(IElement coreChild);

        /// <summary>
        /// Removes a corresponding object from the native children.  May not shift on the Framework element for cases
        /// like the Visibility Gone XView, where the native element can exist without a corresponding framework element.
        /// </summary>
        /// <param name="coreChild">The core child.</param>
        /// <returns>Returns false if the native child is not found (if it is expected that the corresponding native element exists).</returns>
        bool RemoveNativeChild(IElement coreChild);
    }

    /// <summary>
    /// The constraint makes every root container also a root view, so a container can be added as a
    /// child of another container.
    /// </summary>
    public interface INativeElementParent<TRootNativeView, TRootNativeContainer> : INativeElementParent where TRootNativeContainer : TRootNativeView
    {
        /// <summary>
        /// Adds a platform-specific child object to the native container.  This is the only way that children should be
        /// added to TNativeContainer.
        /// </summary>
        void AddNativeChild(TRootNativeView child);


        /// <summary>
        /// Removes a platform-specific child object from the native container.
        /// </summary>
        void RemoveNativeChild(TRootNativeView child);

        /// <summary>
        /// Gives the factory used to build native containers for framework elements under this
        /// parent.
        /// </summary>
        INativeTreeFactory<TRootNativeView, TRootNativeContainer> GetNativeTreeFactory();
    }
}
