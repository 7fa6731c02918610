/*
 * Runs an action on the main thread.
 */
using System;

namespace Zenmerio.Common
{
    public interface ISwitchToMainThread
    {
        void ActOnMainThread(Action action);
    }
}
