/*
 * Base for objects whose state is loaded, saved and tested through dictionary operations, with
 * subclasses doing the work in DoPerformOperation. All of these go through PerformOperation, which
 * counts completed loads, and SaveToTable writes only after a load unless evenIfNotLoaded is set.
 */
using System;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
	public abstract class DictionaryOperationTarget :
		IDictionaryOperationTarget, IReversibleReset
	{
		public const string CanRecurseKey = "CanRecurse";

		/// <summary>
		/// HaveLoaded is true while this count is above zero; the public Increment and Decrement
		/// methods let callers adjust it outside of any operation.
		/// </summary>
		protected int _LoadCount { get; set; }
		public void IncrementLoadCount () { _LoadCount++; }
		public void DecrementLoadCount () { _LoadCount--; }
		public bool HaveLoaded { get {
				return _LoadCount > 0; } }


		public virtual void RecordLoadCompletion (
			DictionaryOperation op
		)
		{
			if (op.OperationType == FlexibleDictionaryOperationType.Load) {
				_LoadCount++;
			}
		}


		/// <summary>
		/// If the debug null check on op and its target fails, nothing runs and no load is
		/// recorded.
		/// </summary>
		public virtual void PerformOperation (
			DictionaryOperation op, bool recursive
		)
		{
			var checkPerformOp = CommonDebug.ReturningNullCheck (
				op, op.Target);
			if (checkPerformOp) {
				DoPerformOperation (op, recursive);
				RecordLoadCompletion (op);
			}
		}

		protected abstract void DoPerformOperation (
			DictionaryOperation op, bool recursive
		);


		public virtual void LoadFromTable (
			IFlexibleDictionary table,
			bool recursive = true
		)
		{
			var op = DictionaryOperations.Load (table);
			PerformOperation (op, recursive);
		}

		public void SaveToTable (
			IFlexibleDictionary table,
			bool recursive = true,
			bool evenIfNotLoaded = false
		)
		{
			var save = evenIfNotLoaded | HaveLoaded;
			if (save) {
				var op = DictionaryOperations.Save (table);
				PerformOperation (op, recursive);
			}
		}

		public virtual bool HasDefaultState (
			bool recursive = true
		)
		{
			DictionaryOperation defaultCheck =
					DictionaryOperations.CheckIfDefaultState ();
			PerformOperation (defaultCheck, recursive);
			return defaultCheck.GetResult ();
		}

		public KeyValueTable ResetTable { get; set; }
		public bool CanUnreset (bool recursive)
		{
			return !(ResetTable is null);
		}

		/// <summary>
		/// The snapshot is used once: after reloading it, ResetTable is cleared, so CanUnreset
		/// turns false.
		/// </summary>
		public void Unreset (bool recursive)
		{
			LoadFromTable (ResetTable, recursive);
			ResetTable = null;
		}

		/// <summary>
		/// A hard reset discards any snapshot; a soft one first saves current state into a fresh
		/// table, which stays empty if nothing was loaded yet.
		/// </summary>
		public void Reset (bool hard, bool recursive)
		{
			if (hard) {
				ResetTable = null;
			} else {
				var resetTable = KeyValueTables.CreateFree ();
				SaveToTable (resetTable, recursive);
				ResetTable = resetTable;
			}
			LoadFromTable (KeyValueTables.Empty (), recursive);
		}


		public override string ToString ()
		{
			return AnyType.DebugName (this, true);
		}

	}

	public static class IDictionaryOperationTargetAdditions
	{

		/// <summary>
		/// Builds the target with the factory, then runs a recursive load straight through
		/// PerformOperation rather than through LoadFromTable.
		/// </summary>
		public static T Load<T> (
			Func<T> constructor, IFlexibleDictionary content)
			where T : IDictionaryOperationTarget
		{
			T target = constructor ();
			var op = DictionaryOperations.Load (content);
			target.PerformOperation (op, recursive : true);
			return target;
		}

	}


}
