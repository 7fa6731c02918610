/*
 * Fetches a screen context through a getter and reports a null getter or a null result through
 * CommonDebug.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
    public static class IGetScreenContextAdditions
    {
        public static IScreenContext SafeGetScreenContext(this IGetScreenContext getter)
        {
            IScreenContext result = null;
            // A getter that fails the check is never called and null is returned; a null result is
            // reported but still returned.
            if (CommonDebug.ReturningNullCheck(getter))
            {
                result = getter.GetScreenContext();
                CommonDebug.ReturningNullCheck(result);
            }
            return result;
        }
    }
}
