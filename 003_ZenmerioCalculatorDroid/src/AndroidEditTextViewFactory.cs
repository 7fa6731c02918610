/*
 * Gives the plain view factory base a delegate that builds an AndroidEditText from any element and
 * its parent group via GetOrCreate.
 */
using System;
using System.Drawing;

using Android.Graphics;
using Android.Widget;
using Android.Views;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidEditTextViewFactory : Zenmerio.Common.Graphics.Native.NativePlainViewFactory<View, ViewGroup, AndroidEditText>
    {
        public override Func<IElement, ViewGroup, AndroidEditText> GetConstructor()
        {
            return (IElement e, ViewGroup parent) =>
            {
                // An element that is not a text input element becomes null here and is passed on
                // as is.
                var textInput = e as ITextInputElement;
				var widget = AndroidEditText.GetOrCreate(parent, textInput);
                return widget;
            };
        }
    }

}
