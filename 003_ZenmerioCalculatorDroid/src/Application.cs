/*
 * The Android entry point for the app process. When created it runs the one-time app setup. Any
 * unhandled exception raised through the Android runtime becomes an app-crashed notification on
 * the default notification center, with the exception arguments attached. The handler is added in
 * the constructor and removed in Dispose.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using Splat;

using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;


namespace Zenmerio.Calculator.Droid
{
    [global::Android.App.ApplicationAttribute(Debuggable=false)]
    public class Application : global::Android.App.Application
    {
        public const bool Debuggable = false;

        #region Construct

        public Application(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += 
    new EventHandler<RaiseThrowableEventArgs>(MyApp_UnhandledExceptionHandler);
        }

        void MyApp_UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            NotificationCenter.DefaultCenter.Post(NotificationKey.AppCrashed, this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate removes the earlier subscription, because delegates with the same
            // target and method compare as equal.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= 
    new EventHandler<RaiseThrowableEventArgs>(MyApp_UnhandledExceptionHandler);
            base.Dispose(disposing);
        }

        #endregion

        public override void OnCreate()
        {
            AndroidStartupTasks.AppSetup(this);
        }
    }
}
