/*
 * Keeps a static set of weakly held listeners and asks each live one to hide the system keyboard
 * on request. Weak references let listeners be garbage collected without unregistering first.
 */
using Zenmerio.Common.SystemKeyboard;
using System;
using System.Collections.Generic;

namespace Zenmerio.Common.Notifications
{
    public static class SystemKeyboardNotifier
    {
        public static HashSet<WeakReference<IHideSystemKeyboard>> HideListeners = new HashSet<WeakReference<IHideSystemKeyboard>>();
        /// <summary>
        /// Scans the set in a line, matching by the referenced target. Returns null when no entry
        /// holds this listener.
        /// </summary>
        static WeakReference<IHideSystemKeyboard> FindHideListener(IHideSystemKeyboard possibleListener)
        {
            foreach (var listener in HideListeners)
            {
                if (listener.TryGetTarget() == possibleListener)
                {
                    return listener;
                }
            }

            return null;
        }
        /// <summary>
        /// A new WeakReference never equals an existing one in the set, so this lookup is what
        /// prevents duplicate registrations.
        /// </summary>
        public static void AddHideListener(IHideSystemKeyboard listener)
        {
            var existing = FindHideListener(listener);
            if (existing == null)
            {
                var weakRef = new WeakReference<IHideSystemKeyboard>(listener);
                HideListeners.Add(weakRef);
            }
        }
        public static void RemoveHideListener(IHideSystemKeyboard listener)
        {
            var existing = FindHideListener(listener);
            if (existing != null)
            {
                HideListeners.Remove(existing);
            }
        }
        /// <summary>
        /// Collected listeners are skipped, but their references stay in the set unless
        /// clearListenersAfterwards is true.
        /// </summary>
        public static void HideSystemKeyboard(bool clearListenersAfterwards)
        {
            foreach (var weakListener in HideListeners)
            {
                var strongListener = weakListener.TryGetTarget();
                if (strongListener != null)
                {
                    strongListener.TryHideSystemKeyboard();
                }
            }

            if (clearListenersAfterwards)
            {
                HideListeners.Clear();
            }
        }
    }
}
