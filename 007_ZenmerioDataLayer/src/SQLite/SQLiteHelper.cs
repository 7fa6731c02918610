/*
 * Holds shared SQLite routines for running a single statement, quoting a key list for SQL, merging
 * two keyed collections through callbacks, and running prepared statements in one transaction.
 * Table.Save uses Merge to gather the changed entries and ExecuteTransaction to write them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
	public static class SQLiteHelper
	{
		/// <summary>
		/// Steps the statement once and disposes it; any exception is only passed to
		/// CommonDebug.NoteException, so the caller gets no sign of failure.
		/// </summary>
		public static void ExecuteSQLiteStatement(ISQLiteConnection connection, string statementString)
		{
			try
			{
				using (var s = connection.Prepare(statementString))
				{
					s.Step();
				}
			}
			catch (Exception E)
			{
				CommonDebug.NoteException(E);
			}
		}
		/// <summary>
		/// Quotes each key, doubles any single quotes inside it, and joins the results with commas.
		/// Example: a and O'Neil give 'a', 'O''Neil'. A null key becomes '' and an empty list gives
		/// an empty string.
		/// </summary>
		public static string SQLiteListString(IEnumerable<string> keyList)
		{
			string returnValue = string.Empty;

			bool first = true;
			foreach (var key in keyList)
			{
				string aPrefix = first ? string.Empty : ", ";
				first = false;
				string substring = aPrefix + "'" + key?.Replace("'", "''") + "'";
				returnValue += substring;
			}

			return returnValue;
		}

		/// <summary>
		/// Matches items by key string. Pairs found in both sets go to update. Merge items missing
		/// from set are created with new TData, filled by update when it is given, then passed to
		/// add. Set items missing from mergeSet go to delete, and a null mergeSet deletes all of
		/// set. A null callback skips its part. All lists are built before any callback runs, then
		/// updates run, then deletes, then adds.
		/// </summary>
		public static void Merge<TData, TModel>(
			this IEnumerable<TData> set,
			IEnumerable<TModel> mergeSet,
			Func<TData, string> setKeySelector,
			Func<TModel, string> mergeSetKeySelector,
			Action<TData> delete,
			Action<TData> add,
			Action<TData, TModel> update) where TData : new()
		{
			Func<TData, TModel, bool> compare = (s, m) =>
			{
				return setKeySelector(s) == mergeSetKeySelector(m);
			};
			List<Tuple<TData, TModel>> joinedItems = null;
			List<TModel> addedItems = null;
			List<TData> deletedItems = null;
			if (mergeSet != null)
			{


				if (update != null)
				{
					// Join yields one pair for each matching combination, so duplicate keys on
					// either side produce several update calls.
					joinedItems = set.Join(
					mergeSet,
					setKeySelector,
					mergeSetKeySelector,
					(s, m) => new Tuple<TData, TModel>(s, m)).ToList();
				}

				if (add != null)
				{
					addedItems = mergeSet.Where((m) => !set.Any((s) => compare(s, m))).ToList();
				}

				if (delete != null)
				{
					deletedItems = set.Where((s) => !mergeSet.Any((m) => compare(s, m))).ToList();
				}
			}
			else if (delete != null)
			{
				deletedItems = set.ToList();
			}
			if (joinedItems != null)
			{
				foreach (var pair in joinedItems)
				{
					update(pair.Item1, pair.Item2);
				}
			}

			if (deletedItems != null)
			{
				foreach (var deletedHiddenFile in deletedItems)
				{
					delete(deletedHiddenFile);
				}
			}

			if (addedItems != null)
			{
				foreach (var addedItem in addedItems)
				{
					var data = new TData();
					if (update != null)
					{
						update(data, addedItem);
					}
					add(data);
				}
			}
		}
		/// <summary>
		/// Returns a prepared statement that has not been stepped; the caller steps and disposes
		/// it, as ExecuteTransaction does.
		/// </summary>
		public static ISQLiteStatement BeginTransactionStatement(ISQLiteConnection connection)
		{
			var beginStatement = "Begin Transaction";
			var returnValue = connection.Prepare(beginStatement);
			return returnValue;
		}
		public static ISQLiteStatement CommitTransactionStatement(ISQLiteConnection connection)
		{
			var beginStatement = "Commit Transaction";
			var returnValue = connection.Prepare(beginStatement);
			return returnValue;
		}
		public static ISQLiteStatement RollbackTransactionStatement(ISQLiteConnection connection)
		{
			var beginStatement = "Rollback Transaction";
			var returnValue = connection.Prepare(beginStatement);
			return returnValue;
		}
		/// <summary>
		/// Counts the statements once up front, so an empty sequence opens no transaction at all.
		/// A statement that throws or does not step to DONE rolls the transaction back; the result
		/// is false then, true otherwise.
		/// </summary>
		public static bool ExecuteTransaction(ISQLiteConnection connection, IEnumerable<ISQLiteStatement> statements)
		{
			// The statements sequence is enumerated up to three times, for the count, the steps
			// and the disposal, so it must yield the same statement objects each time, as a list
			// does.
			var numberOfStatements = statements.Count();
			bool rolledBack = false;

			if (numberOfStatements > 0)
			{
				using (var beginStatement = BeginTransactionStatement(connection))
				{
					try
					{
						beginStatement.Step();
						foreach (var statement in statements)
						{
							if (statement.Step() != SQLiteResult.DONE)
							{
								throw new InvalidOperationException("Statement failed in transaction");
							}
						}
					}
					catch (Exception)
					{
						using (var rollBackStatement = RollbackTransactionStatement(connection))
						{
							rolledBack = true;
							rollBackStatement.Step();
						}
					}
					finally
					{
						// The finally block commits unless a rollback ran, and always disposes
						// every statement.
						if (!rolledBack)
						{
							using (var commitStatement = CommitTransactionStatement(connection))
							{
								commitStatement.Step();
							}
						}
						foreach (var statement in statements)
						{
							statement.Dispose();
						}
					}
				}
			}
			return !rolledBack;
		}
	}
}
