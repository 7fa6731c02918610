using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Views;

using Android.Util;
using Android.Views;
using Android.Content;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Animation;
using Android.Animation;


namespace Zenmerio.Calculator.Droid
{
}
