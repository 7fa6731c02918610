/*
 * Undo and redo for objects that carry an UndoManager and can export and import their state. Each
 * step peeks at the manager's next state and applies it to the object. Only when that succeeds is
 * the manager told to move, and it is handed the state the object had before. So the manager is
 * never advanced for a state the object rejected, and with no manager every Can and Try call
 * returns false.
 */
using System;

using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
	public static class IUndoRedoAdditions
	{
		static bool TryUpdate(
			this IUndoRedo undo,
			Action<UndoManager, object> what,
			Func<UndoManager, object> peek)
		{
			bool result = false;

			var manager = undo?.UndoManager;
			if (manager != null)
			{
				var peeked = peek(manager) as IContextState;
				// Captured before UpdateFromUndoState, so the manager receives the state from
				// before the change.
				var originalState = undo.GetUndoState();

				// If nothing was peeked, or the peeked value is not an IContextState, result stays
				// false.
				if (peeked != null)
				{
					result = undo.UpdateFromUndoState(peeked);
				}

				// The actions return whether it worked, but that will actually happen
				// asynchronously, so we're just going to not sweat it.
				if (result)
				{
					what(manager, originalState);
				}
			}

			// The result reflects the object's update, not the manager's own return value.
			return result;
		}

		public static bool Can(
			this IUndoRedo undo,
			Func<UndoManager, bool> what)
		{
			bool result = false;

			var manager = undo?.UndoManager;
			if (manager != null)
			{
				result = what(manager);
			}

			return result;
		}

		public static bool TryUndo(this IUndoRedo undo)
		{
			return undo.TryUpdate(
				(manager, state) => manager.TryUndo(state),
				manager => manager.PeekUndo());
		}

		public static bool TryRedo(this IUndoRedo undo)
		{
			return undo.TryUpdate(
				(manager, state) => manager.TryRedo(state),
				manager => manager.PeekRedo());
		}

		/// <summary>
		/// Does nothing when the object has no state or no manager.
		/// </summary>
		public static void SaveUndoSnapshot(this IUndoRedo undo)
		{
			var state = undo.GetUndoState();
			var manager = undo.UndoManager;
			if (state != null && manager != null)
			{
				manager.AddUndoState(state);
			}
		}

		public static bool CanUndo(this IUndoRedo undo)
		{
			return undo.Can((manager) => manager.CanUndo());
		}

		public static bool CanRedo(this IUndoRedo undo)
		{
			return undo.Can((manager) => manager.CanRedo());
		}
	}
}
