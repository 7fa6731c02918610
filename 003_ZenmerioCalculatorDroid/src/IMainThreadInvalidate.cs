/*
 * Lets a native view ask for a model-driven refresh from any thread: PostMainThreadInvalidate runs
 * the view's MainThreadInvalidate on its activity's UI thread.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Droid
{
    public interface IMainThreadInvalidate : INativeElement
    {
        void MainThreadInvalidate();
    }

    public static class IMainThreadInvalidateAdditions
    {
        /// <summary>
        /// The refresh is posted only when the view's context is an Activity and the view has a
        /// model. A failed cast leaves the activity null, so the request is recorded as a debug
        /// operation instead. Any other exception is logged through LogAndBreak rather than thrown.
        /// </summary>
        public static void PostMainThreadInvalidate<TView>(this TView view) where TView : View, IMainThreadInvalidate
        {
            try
            {
                var element = view.GetModel();
                Activity activity = null;

                try
                {
                    activity = (Activity) view.Context;
                }
                catch (Exception)
                {
                }

                var active = activity != null && element != null;

                if (active)
                {
                    activity.RunOnUiThread
                        (
                            () => { view.MainThreadInvalidate(); }
                        );
                }
                else
                {
                    CommonDebug.RecordOperation
                        (
                            "Not updating invalid",
                            view,
                            element
                        );
                }
            }
            catch (Exception ex)
            {
                ex.LogAndBreak();
            }
        }
    }
}
