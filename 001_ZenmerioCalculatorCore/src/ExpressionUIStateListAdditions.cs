using System;

namespace Zenmerio.Common.Graphics.Expressions
{
    public static class ExpressionUIStateListAdditions
    {
        /// <summary>
        /// Sets the entry at index to what createOrUpdate makes of the entry there now (null when
        /// there is none yet); an index at the end appends.
        /// </summary>
        public static void CreateOrUpdateEntry(this ExpressionUIStateList list, int index, Func<IExpressionUIState, IExpressionUIState> createOrUpdate)
        {
            var existing = index < list.Count ? list[index] : null;
            SetOrAppend(list, index, createOrUpdate(existing));
        }

        /// <summary>
        /// An existing entry of type T is updated in place when an updater is given; otherwise the
        /// maker's new entry is set at index (or appended at the end).
        /// </summary>
        public static void CreateOrUpdateEntry<T>(this ExpressionUIStateList list, int index, Func<T> make, Action<T> update = null)
            where T : class, IExpressionUIState
        {
            var existing = index < list.Count ? list[index] as T : null;
            if (existing != null && update != null)
            {
                update(existing);
            }
            else
            {
                SetOrAppend(list, index, make());
            }
        }

        static void SetOrAppend(ExpressionUIStateList list, int index, IExpressionUIState entry)
        {
            if (index < list.Count)
            {
                list[index] = entry;
            }
            else
            {
                list.Add(entry);
            }
        }
    }
}
