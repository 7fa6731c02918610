/*
 * Factory whose GetConstructor always throws NotImplementedException, so every view creation
 * through it, via CreateNativeView, ends in that exception.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
	public class UnimplementedNativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput> : NativeViewFactory<TRootNativeView, TRootNativeContainer, TElement, TNativeOutput>
		where TElement : IElement
		where TNativeOutput : INativeElement, TRootNativeView
		where TRootNativeContainer : TRootNativeView
	{
		public UnimplementedNativeViewFactory()
		{
		}

		public override Func<TElement, TRootNativeContainer, TNativeOutput> GetConstructor()
		{
			throw new NotImplementedException();
		}
	}
}
