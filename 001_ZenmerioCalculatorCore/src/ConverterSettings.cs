/*
 * Holds the converter's two switches, imperial units and more units, and reads or writes them as
 * flat keys in whatever table a DictionaryOperation targets. Each setter posts
 * ConverterSettingsChanged only when its value actually changes. During a load or save the posts
 * are switched off, so applying stored values is silent.
 */
using Zenmerio.Common;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
    public class ConverterSettings : DictionaryOperationTarget
    {
        /// <summary>
        /// Cleared only for the span of DoPerformOperation, so that values applied from storage do
        /// not post change notifications.
        /// </summary>
        private bool _ShouldNotifyChanges = true;

        private bool _ImperialUnits { get; set; }

        private bool _MoreUnits { get; set; }

        /// <summary>
        /// The settings object itself is passed along with the notification, so listeners can read
        /// the new values from it.
        /// </summary>
        private void NotifyChange()
        {
            if (_ShouldNotifyChanges)
            {
                WJNotificationCenter.DefaultCenter.Post(NotificationKey.ConverterSettingsChanged, this);
            }
        }
        
        public bool ImperialUnits
        {
            get
            {
                return(_ImperialUnits);
            }
            set
            {
                // Comparing against the old value means that assigning the same value posts
                // nothing.
                bool oldValue = _ImperialUnits;
                if (value != oldValue)
                {
                    _ImperialUnits = value;
                    NotifyChange();
                }
            }
        }

        public bool MoreUnits
        {
            get
            {
                return(_MoreUnits);
            }
            set
            {
                bool oldValue = _MoreUnits;
                if(value != oldValue)
                {
                    _MoreUnits = value;
                    NotifyChange();
                }
            }
        }

        private const string ImperialUnitsKey = "ImperialUnits";
        private const string MoreUnitsKey = "MoreUnits";
        /// <summary>
        /// The keys are written directly into the table of the operation passed in, with no
        /// nesting. GlobalCalculatorSettings calls this with its own operation, so these two keys
        /// sit beside its other top-level keys and must not clash with them.
        /// </summary>
        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            _ShouldNotifyChanges = false;
            // Assigning through the setter rather than the backing field keeps the change check.
            // Only the notification is held back.
            ImperialUnits = op.PerformBool(ImperialUnits, ImperialUnitsKey, false);
            MoreUnits = op.PerformBool(MoreUnits, MoreUnitsKey, false);
            _ShouldNotifyChanges = true;
        }
    }
}
