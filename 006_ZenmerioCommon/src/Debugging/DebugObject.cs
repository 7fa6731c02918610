/*
 * Declares an empty public class with no fields, methods or state.
 */
namespace Zenmerio.Common.Debugging
{
    public class DebugObject
    {
    }
}
