/*
 * Abstract settings base that records the local time at construction as the approximate launch
 * time; subclasses supply GetFontScale.
 */
using System;

namespace Zenmerio.Common
{
    public abstract class CommonSettings : DictionaryOperationTarget
    {
        public DateTime ApproximateAppLaunchTime { get; set; }

        public abstract float GetFontScale();

        public CommonSettings() : base()
        {
            ApproximateAppLaunchTime = DateTime.Now;
        }
    }
}
