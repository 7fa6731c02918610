/*
 * Check takes a target, a count limit (default 10) and milliseconds (default 1000).
 */
namespace Zenmerio.Common.Debugging
{
public static class RecursionChecker
{
    public static void Check(object target, int tooMany = 10, int staleMilliseconds = 1000)
    {
    }
}
}
