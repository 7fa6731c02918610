/*
 * Builds plain-text dumps of Android view hierarchies for debugging. ToStringTree prints a view's
 * own line, then DescendantStringTree recurses into every child with two more spaces of indent,
 * giving a depth-first listing. AncestryString walks the other way, from a view up through its
 * parents.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using Splat;
using Button = Android.Widget.Button;
using Orientation = Android.Widget.Orientation;

namespace Zenmerio.Calculator.Droid.Debugging
{
    public static class ViewAdditions
    {

        /// <summary>
        /// Output order is left, top, width, height.
        /// </summary>
        public static string ToShortString(this Android.Views.View This, string prefix = "")
        {
            string dbgString = This.NameForObject();
            var width = This.Width;
            var height = This.Height;
            var top = This.Top;
            var left = This.Left;

            // Example: prefix "  " on a 200×48 view at left 0, top 10 gives "  Name  0 10 200 48".
            var retVal = prefix + dbgString + "  " + left + " " + top + " " + width + " " + height;
            return retVal;
        }

        public static string DescendantStringTree(this Android.Views.View This, string prefix = "")
        {
            var viewGroup = This as Android.Views.ViewGroup;
            var retVal = string.Empty;
            if (viewGroup != null) {
                var count = viewGroup.ChildCount;
                // Each level adds two spaces, so grandchildren are indented four spaces past the
                // root.
                var newPrefix = prefix + "  ";
                for (int i = 0; i < count; i++) {
                    var subView = viewGroup.GetChildAt(i);
                    retVal += subView.ToStringTree(newPrefix);
                }
            }
            return retVal;
        }

        public static string ToStringTree(this Android.Views.View This, string prefix = "")
        {
            var ourself = This.ToShortString(prefix);
            var allDescendants = This.DescendantStringTree(prefix);
            // Each view's line ends with a newline and is followed by all its descendants' lines,
            // so children appear in child-index order under their parent.
            var retVal = ourself + "\n" + allDescendants;
            return retVal;
        }

        public static string AncestryString(this Android.Views.View This)
        {
            var ourself = This.NameForObject();
            var parent = This.Parent;
            var parentView = parent as Android.Views.View;
            string retVal;
            if (parentView != null) {
                var parentstring = parentView.AncestryString();
                retVal = ourself + " " + parentstring;
            }
            else {
                // Recursion stops at the first parent that is not a View; that parent's name ends
                // the string.
                retVal = ourself + " " + parent.NameForObject();
            }
            return retVal;
        }

    }
}
