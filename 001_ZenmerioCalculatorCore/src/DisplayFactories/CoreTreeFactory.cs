/*
 * Holds a NativeTreeFactory with the same three type parameters, set once in the constructor and
 * exposed read-only as NativeFactory. The constraints require the root container to be a root
 * view, and the output container to be both a root container and an INativeContainerElement over
 * the two root types.
 */
using Zenmerio.Common.Graphics.Native;
namespace Zenmerio.Calculator.Core.DisplayFactories
{
    using Zenmerio.Calculator.Core.Graphics.Native;

    /// <summary>
    /// Core version of the tree factory class.
    /// </summary>
    public class CoreTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer> where TRootNativeContainer : TRootNativeView where TOutputNativeContainer : INativeContainerElement<TRootNativeView, TRootNativeContainer>, TRootNativeContainer
    {
        public CoreTreeFactory(NativeTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer> nativeFactory)
        {
            this.NativeFactory = nativeFactory;
        }

        public NativeTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer> NativeFactory { get; private set; }
    }
}
