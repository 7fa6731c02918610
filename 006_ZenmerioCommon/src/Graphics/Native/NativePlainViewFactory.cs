namespace Zenmerio.Common.Graphics.Native
{
    // abstract so that we don't have to give an accessor TRootContainer and TOutputNativeContainer
    public abstract class NativePlainViewFactory<TRootNativeView, TRootNativeContainer, TNativeOutput> :
        NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TNativeOutput>
        where TRootNativeContainer : TRootNativeView
        where TNativeOutput : TRootNativeView, INativeElement
    {
    }
}
