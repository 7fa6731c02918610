/*
 * Holds one shared NativeTreeFactory for Android, reached through the static Factory property. The
 * private constructor means no other instance can be made.
 */
using Android.Views;
using Android.Widget;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Droid.ViewFactories;
using Zenmerio.Calculator.Droid;
using Zenmerio.Calculator.Droid.ViewFactories;

namespace Zenmerio.Droid
{
    public class AndroidTreeFactory : NativeTreeFactory<View, ViewGroup, AndroidLayout, AndroidLayout>
    {
        /// <summary>
        /// Arguments bind to the base constructor by position, so reordering them hands a factory
        /// to a different slot. AndroidPlainViewFactory fills three of the twelve slots.
        /// </summary>
        private AndroidTreeFactory() : base(new AndroidPlainViewFactory(), new AndroidPlainViewFactory(), new AndroidToggleViewFactory(), new AndroidListViewFactory(), new AndroidEditTextViewFactory(), new AndroidScrollListViewFactory(), new AndroidVerticalScrollFactory(), new AndroidHorizontalScrollFactory(), new AndroidBothScrollFactory(), new AndroidWebViewFactory(), new AndroidPlainViewFactory(), new AndroidDatePickerFactory())
        {
        }


        public static AndroidTreeFactory Factory { get; } = new AndroidTreeFactory();
    }
}
