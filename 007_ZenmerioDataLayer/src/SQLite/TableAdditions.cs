/*
 * Adds an extension method on Table that returns the entry objects from its Entries dictionary as
 * a list, without their string keys.
 */
using System.Collections.Generic;

using Zenmerio.Common;


using SQLitePCL;
using System.Linq;

namespace Zenmerio.DataLayer.SQLite
{
    public static class TableAdditions
    {
        /// <summary>
        /// Each call builds a new list, so later additions or removals in the table do not show in
        /// it, but the entry objects in it are shared with the table.
        /// </summary>
        public static IEnumerable<TEntry> GetEntriesEnumerable<TPayload, TEntry>(this Table<TPayload, TEntry> This)
            where TEntry : TableEntry<TPayload>, new()
        {
            // The lock covers copying the rows, so callers enumerate a snapshot.
            lock (This.Entries)
            {
                return (from pair in This.Entries select pair.Value).ToList();
            }
        }

        private static TEntry SelectEntryValue<TPayload, TEntry>(KeyValuePair<string, TEntry> pair)
            where TEntry : TableEntry<TPayload>, new()
        {
            return pair.Value;
        }
    }
}
