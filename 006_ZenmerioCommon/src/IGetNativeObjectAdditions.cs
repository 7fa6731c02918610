/*
 * Shortcuts that pass the native-object holder to WJOperatingSystem.Current, either to run an
 * action on the main thread, returning the result of that call, or to run it after a slight delay.
 */
using System; 
namespace Zenmerio.Common
{
    public static class IGetNativeObjectAdditions
    {
        public static bool PerformOnMainThread(this IGetNativeObject getNative, Action action, bool complainOnFailure = true) =>
             WJOperatingSystem.Current.PerformOnMainThread(action, getNative, complainOnFailure);

        public static void SlightDelay(this IGetNativeObject getNative, Action action) =>
              WJOperatingSystem.Current.SlightDelay(action, getNative);
    }
}
