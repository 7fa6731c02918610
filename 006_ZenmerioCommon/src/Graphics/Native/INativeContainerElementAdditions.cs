/*
 * Helpers on native containers. One adds a model child's native view by queuing the add onto the
 * main thread, and the other sets a child's touch area to its arranged rectangle inset by the
 * given thickness.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
    public static class INativeContainerElementAdditions
    {
        public static void AnyThreadAddNativeChild(this INativeContainerElement parent, IElement coreChild)
        {
            parent.ActOnMainThread(() => parent.AddNativeChild(coreChild));
        }

        public static void SetTouchBounds<TRootNativeContainer, TRootNativeView, TChild>(this INativeContainerElement<TRootNativeView, TRootNativeContainer> parent, TChild child, ThicknessF inset)
            where TRootNativeContainer : TRootNativeView
            where TChild : TRootNativeView, IGetArranged
        {
            var rect = child.GetArranged().Inset(inset);
            parent.SetTouchBounds(child, rect);
        }
    }
}
