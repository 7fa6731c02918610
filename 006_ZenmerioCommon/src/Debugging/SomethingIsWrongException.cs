/*
 * A BreakingException with only a parameterless constructor, so it carries no message and nothing
 * is recorded.
 */
namespace Zenmerio.Common.Debugging
{
    public class SomethingIsWrongException : BreakingException
    {
        public SomethingIsWrongException()
        {
        }
    }
}
