using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

using Android.Util;
using Android.Views;
using Android.Content;
using Android.Widget;
using Zenmerio.Common;
using Android.Animation;


namespace Zenmerio.Calculator.Droid
{
}
