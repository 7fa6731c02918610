/*
 * Holds calculator history entries as data and maps them to list items for display. The base store
 * receives a converter that creates or recycles an InputOutputPairListItem per entry using the
 * window model, a reverse mapping from an item back to its entry, and a display list wrapped for
 * updates. ClearAll moves every entry into the deleted list before emptying, and ClearInvalid
 * drops entries whose IsValid is false.
 */
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.ListView;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
	[JsonObject(
		MemberSerialization.OptIn,
		IsReference = true,
		ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize,
		ItemTypeNameHandling = TypeNameHandling.Auto
	)]
	class CalculatorHistoryGenericPropertyStore
		: GenericPropertyListStore<CalculatorHistoryEntry, IListItem>
	{
		static IListItem ConvertEntry(
			InputOutputPairListItem recycleMe,
			IGetWindowModel window,
			CalculatorHistoryEntry entry
		)
		{
			return InputOutputPairListItems.CreateOrRecycleCalculator(
				recycleMe, window, entry
			);
		}

		public void ForceUpdate(bool notify, IGetWindowModel window)
		{
			// With a null window, items keep their current window model, and only DataWasSet and
			// the optional notify run.
			if (window != null)
			{
				var disp = GetDisplay();
				foreach(var item in disp .GetCurrentAndPending())
				{
					var io = item as InputOutputPairListItem;
					if (io != null)
					{
						io.ApplyWindowModel(window);
					}
				}
			}

			DataWasSet();

			if (notify)
			{
				Notify();
			}
		}

		public CalculatorHistoryGenericPropertyStore(
			ManagedList<IListItem> display,
			IGetWindowModel window
		) : base(
			(recycleMe, t) => ConvertEntry(recycleMe as InputOutputPairListItem, window, t),
			(disp) => (disp as InputOutputPairListItem)?.HistoryEntry,
			new ManagedListWithUpdates<IListItem>(
				display ?? ManagedLists.DefaultManagedList ( null )
			)
		)
		{ }

		public void ClearAll(bool notify)
		{
			// Entries are copied into the deleted list before Value is cleared; after the clear
			// they would no longer be reachable.
			GetDeletedEntries().AddRange(Value);
			Value.Clear();

			ClearCache();

			if (notify)
			{
				Notify();
			}
		}

		public void ClearInvalid()
		{
			var current = Value;
			var count = current.Count;
			var removed = current.RemoveAll(entry => !entry.IsValid()) != 0;

			// The cache is cleared only when at least one entry was removed.
			if (removed)
			{
				ClearCache();
			}
		}
	}
}
