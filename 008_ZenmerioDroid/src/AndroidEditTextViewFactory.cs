/*
 * Gives the plain-view factory a constructor that makes an AndroidEditText for an element through
 * GetOrCreate.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;

namespace Zenmerio.Droid
{
	public class AndroidEditTextViewFactory:
		NativePlainViewFactory<View, ViewGroup, AndroidEditText>
	{
		public AndroidEditTextViewFactory()
		{
		}

		public override
			Func<IElement, ViewGroup, AndroidEditText> GetConstructor()
		{
			return
				(e, parent) =>
				{
					// An element that is not an ITextInputElement becomes null before GetOrCreate.
					var label = e as ITextInputElement;
					var result = AndroidEditText.GetOrCreate(parent, label);
					return result;
				};
		}
	}
}
