/*
 * Two abstract factory bases that each fix the element parameter of NativeViewFactory, leaving the
 * root view, container and output types open.
 */
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Resources;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
	/// <summary>
	/// Pins the element type to IPressableElement; the clickable native output must implement
	/// IPressableNativeElement and, like the container, derive from the root view type.
	/// </summary>
	public abstract class NativePressableViewFactory<TRootNativeView, TRootNativeContainer, TNativeClickableElement> : NativeViewFactory<TRootNativeView, TRootNativeContainer, IPressableElement, TNativeClickableElement> where TRootNativeContainer : TRootNativeView where TNativeClickableElement : IPressableNativeElement, TRootNativeView
	{
		protected NativePressableViewFactory()
		{
		}
	}
	/// <summary>
	/// Same shape for plain IElement models, whose output need only be an INativeElement.
	/// </summary>
	public abstract class NativePlainViewFactory<TRootNativeView, TRootNativeContainer, TNativeOutput> : NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TNativeOutput> where TRootNativeContainer : TRootNativeView where TNativeOutput : INativeElement, TRootNativeView
	{
		protected NativePlainViewFactory()
		{
		}
	}
}
