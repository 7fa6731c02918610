/*
 * Contract for an object holding a replaceable Action callback, plus a Notify method.
 */
using System;

namespace Zenmerio.Common.GenericProperties
{
    public interface ISettableNotifier
    {
        Action Notifier { get; set;}

        void Notify();
    }

}
