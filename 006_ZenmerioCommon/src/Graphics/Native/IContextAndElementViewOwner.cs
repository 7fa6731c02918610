using System.Drawing;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// Owns a screen context and the content view that shows its window element.
	/// </summary>
	public interface IContextAndElementViewOwner<TView, TRootNativeView, TRootNativeContainer> : IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
		where TView : class, TRootNativeContainer, IMutableNativeElementParent<TRootNativeView, TRootNativeContainer>
		where TRootNativeView : class
		where TRootNativeContainer : class, TRootNativeView
	{
		/// <summary>
		/// Null until a content view is made, and again after a full reload.
		/// </summary>
		TView ContentView { get; set; }

		IScreenContext GetScreenContext();

		/// <summary>
		/// The frame the content view fills.
		/// </summary>
		RectangleF GetBounds();
	}
}
