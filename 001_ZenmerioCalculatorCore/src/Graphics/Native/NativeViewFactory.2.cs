/*
 * Defines the two levels of native view factories. The untyped base accepts any IElement and
 * returns a root view. The typed subclass casts the element to its own element type, builds the
 * view by calling the delegate returned by GetConstructor, and registers the new native view on
 * the element.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
	public abstract class NativeViewFactory<TRootNativeView, TRootNativeContainer> : INativeViewFactory<TRootNativeView, TRootNativeContainer>
		where TRootNativeContainer : TRootNativeView
	{
		protected NativeViewFactory()
		{
		}

		public abstract TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent);
	}


	public abstract class NativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> 
		: NativeViewFactory<TRootNativeView, TRootNativeContainer>,
		INativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput>
		where TElement : IElement
		where TNativeOutput : INativeElement, TRootNativeView
		where TRootNativeContainer : TRootNativeView
	{
		public override TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent)
		{
			// Throws InvalidCastException when this factory is handed an element of another type.
			var element2 = (TElement)element;

			var ncp = CreateNativeView(element2, nativeParent);
			element.RegisterNativeElement(ncp);

			return ncp;
		}

		public virtual TNativeOutput CreateNativeView(TElement element, TRootNativeContainer nativeParent)
		{
			// GetConstructor is called again on every creation rather than cached.
			var cons = GetConstructor();
			var result = cons(element, nativeParent);
			return result;
		}

		public abstract Func<TElement, TRootNativeContainer, TNativeOutput> GetConstructor();
	}
}
