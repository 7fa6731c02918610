/*
 * Exception whose message constructor also records the message via CommonDebug as a "Breaking
 * exception"; the parameterless one records nothing.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
    public class BreakingException : System.Exception
    {
        public BreakingException()
        {
        }

        public BreakingException(string errorMessage)
            :
                base(errorMessage)
        {
            CommonDebug.RecordOperation("Breaking exception", errorMessage);
        }
    }
}
