/*
 * Builds the single tree factory for Android views by handing the shared tree factory base a fixed
 * sequence of per-element view factories.
 */
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidTreeFactory : Zenmerio.Common.Graphics.Native.NativeTreeFactory<View, ViewGroup, AndroidLayout>
    {
        /// <summary>
        /// With the constructor private, this property is the only instance outside code can reach.
        /// </summary>
        public static AndroidTreeFactory Factory { get; } = new AndroidTreeFactory();
        /// <summary>
        /// The base takes these factories by position, so reordering them changes which slot each
        /// one fills.
        /// </summary>
        private AndroidTreeFactory() : base (
            new AndroidPlainViewFactory (),
            new AndroidPlainViewFactory (),
			new Zenmerio.Calculator.Droid.ViewFactories.AndroidToggleViewFactory(),
			new Zenmerio.Calculator.Droid.ViewFactories.AndroidListViewFactory(),
			new AndroidEditTextViewFactory(),
			new AndroidScrollListViewFactory(),
            new AndroidVerticalScrollFactory(),
            new AndroidHorizontalScrollFactory(),
            new AndroidBothScrollFactory(),
			new Zenmerio.Calculator.Droid.ViewFactories.AndroidWebViewFactory(),
                               new AndroidPlainViewFactory(),
                                                          new AndroidDatePickerFactory()) { }
    }
}
