using System;
using System.Drawing;
using Android.Content;
using Android.Views;
using Zenmerio.Common.Debugging; using UnhandledException=System.Exception;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Android.Widget;
using Color = System.Drawing.Color;
namespace Zenmerio.Calculator.Droid
{
    /// <summary>
    /// How much of a list element's model is pushed to the Android view on an update.
    /// </summary>
    public enum AndroidModelUpdateType
    {
        /// <summary>
        /// Only the common 
        /// </summary>
        None,
        /// <summary>
        /// Everything except the layout, which is computed and applied by the framework
        /// </summary>
        AllButLayout,
        /// <summary>
        /// Everything
        /// </summary>
        All
    }
    
}
