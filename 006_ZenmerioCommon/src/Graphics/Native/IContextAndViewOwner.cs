/*
 * Pairs a screen context with a content view for an owner that also acts as a mutable native
 * element parent with a frame. The constraints require the view to be a root native container,
 * which must derive from the root native view. The root native view must be a reference type.
 */
using System.Drawing;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.Native
{
    public interface IContextAndViewOwner<TScreenContext, TView, TRootNativeView,TRootNativeContainer>
        : IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>, IGetFrame, IMutableNativeElementParent,
        INativeElementParent<TRootNativeView, TRootNativeContainer>, INativeElementParent, ITreeDescription
        where TScreenContext : IScreenContext
        where TView : IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>, TRootNativeContainer
        where TRootNativeView: class
        where TRootNativeContainer : TRootNativeView
    {
        TScreenContext ScreenContext { get; set; }

        TView ContentView { get; set; }
    }
}
