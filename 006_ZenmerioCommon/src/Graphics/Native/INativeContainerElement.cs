using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view that shows an element and holds the native views of its children.
	/// </summary>
	public interface INativeContainerElement : INativeElement, IMutableNativeElementParent, ISwitchToMainThread
	{
	}

	public interface INativeContainerElement<TRootNativeView, TRootNativeContainer> : INativeContainerElement, IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
		where TRootNativeContainer : TRootNativeView
	{
		/// <summary>
		/// Where touches reach child, in this container's coordinates.
		/// </summary>
		void SetTouchBounds(TRootNativeView child, RectangleF bounds);
	}
}
