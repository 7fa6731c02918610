/*
 * Gives a debug line that names a view and then each parent view in turn. It ends with the name of
 * the first parent that is not a view, or of a null parent for a detached view.
 */
using Android.Views;

using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Droid.Debugging
{
    public static class AndroidViewAdditions
    {
        public static string AncestryString(this View This)
        {
            var result = ObjectNamer.NameForObject(This);
            var parent = This.Parent;
            var parentView = parent as View;
            if (parentView != null)
            {
                string parentString = AncestryString(parentView);
                result = result + " " + parentString;
            }
            else
            {
                result = result + " " + ObjectNamer.NameForObject(parent);
            }

            return result;
        }
    }
}
