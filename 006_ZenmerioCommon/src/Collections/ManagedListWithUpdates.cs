/*
 * Keeps a managed list alongside a queue of pending edits and a version counter. Edits from Add
 * and AppendClear wait in PendingChanges until ApplyChanges pushes them into Current, while
 * GetCurrentAndPending shows Current plus queued adds without applying anything. Version starts at
 * 1 and rises by one when pending edits are reset successfully, and by two on
 * ForceReloadNextUpdate and at the end of UpdateAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Collections
{
    public class ManagedListWithUpdates<TEntry> : ModelObject
    {
        /// <summary>
        /// Starts at 1 and never decreases: the constructor sets it and the only other write is the
        /// increment in IncrementVersion.
        /// </summary>
        public int Version { get; private set; }
        /// <summary>
        /// Raises Version by two, for example from 1 to 3, without touching Current or the pending
        /// edits.
        /// </summary>
        public void ForceReloadNextUpdate()
        {
            IncrementVersion();
            IncrementVersion();
        }

        public ManagedList<TEntry> Current { get; set; }
        /// <summary>
        /// Copies Current into a new list and appends the queued adds. If anything throws, it
        /// retries with failCount plus one, so calls with counts 0 through 3 are attempted and the
        /// call with count 4 throws.
        /// </summary>
        public List<TEntry> GetCurrentAndPending(int failCount = 0)
        {
            if (failCount > 3)
                throw new Exception("Iterator causing trouble");
            try
            {
                List<TEntry> current = Current.ToList();
                current.AddRange(PendingChanges.Adds);
                return current;
            }
            catch
            {
                return GetCurrentAndPending(failCount + 1);
            }
        }
        /// <summary>
        /// Edits queued against Current; created once with the object and never replaced.
        /// </summary>
        public LIFOEdit<TEntry> PendingChanges { get; } = new LIFOEdit<TEntry>();
        public ManagedListWithUpdates(ManagedList<TEntry> managedList)
            : base()
        {
            Version = 1;
            this.Current = managedList;
        }
        /// <summary>
        /// Queues a clear among the pending edits; Current is unchanged until ApplyChanges.
        /// </summary>
        public void AppendClear()
        {
            PendingChanges.AppendClear();
        }
        public void IncrementVersion()
        {
            ++Version;
        }
        /// <summary>
        /// Discards pending edits, and bumps Version only when Reset reports true.
        /// </summary>
        public void ClearPendingChanges()
        {
            if (PendingChanges.Reset())
                IncrementVersion();
        }
        /// <summary>
        /// Acts on Current directly, bypassing the pending edits and leaving Version unchanged.
        /// </summary>
        public void ResetCurrent()
        {
            Current.ResetAll();
        }
        /// <summary>
        /// Pushes pending edits into Current. Passing false skips both the reset and any Version
        /// bump.
        /// </summary>
        public void ApplyChanges(bool clearPendingChangesAfterApplying = true)
        {
            PendingChanges.Apply(this.Current);
            if (clearPendingChangesAfterApplying && this.PendingChanges.Reset())
                IncrementVersion();
        }
        /// <summary>
        /// Queues the item, so it appears in GetCurrentAndPending but not in Current until
        /// ApplyChanges.
        /// </summary>
        public void Add(TEntry item)
        {
            PendingChanges.Add(item);
        }
        /// <summary>
        /// Replaces Current's entries from items. Pending edits are dropped first so that stale
        /// edits are not left queued against the new entries, and then Version rises by two.
        /// </summary>
        public void UpdateAll(IEnumerable<TEntry> items)
        {
            if (items.Count() == 2)
                CommonDebug.DoNothing();
            ClearPendingChanges();
            ListAdditions.UpdateEntries(Current, items);
            ForceReloadNextUpdate();
        }
    }
}
