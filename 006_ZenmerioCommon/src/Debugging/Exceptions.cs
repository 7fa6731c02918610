/*
 * Defines two exception types. Only the message-taking BreakingException constructor records the
 * message through CommonDebug.RecordOperation and queries WJOperatingSystem.Current.IsTest.
 */
using System;

namespace Zenmerio.Common.Debugging
{
public class BreakingException : Exception
{
    public BreakingException()
    {
    }

    public BreakingException(string errorMessage) : base(errorMessage)
    {
        CommonDebug.RecordOperation("Breaking exception", errorMessage);
        WJOperatingSystem.Current.IsTest();
    }

    /// <summary>
    /// Uses the parameterless constructor, so nothing is recorded.
    /// </summary>
    public static void ThrowIf(bool condition)
    {
        if (condition)
        {
            throw new BreakingException();
        }
    }
}

public class CommonDebugException : Exception
{
    public CommonDebugException()
    {
    }

    public CommonDebugException(string errorMessage) : base(errorMessage)
    {
    }
}
}
