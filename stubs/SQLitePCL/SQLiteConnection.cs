// Stand-in for the old portable SQLitePCL API ("Portable Class Library for SQLite"), which no
// registry serves: ISQLiteConnection, ISQLiteStatement, SQLiteConnection and SQLiteResult, with
// only the members the project calls. The real work is done by SQLite itself through
// SQLitePCLRaw (bundle_e_sqlite3).
using System;

namespace SQLitePCL
{
	/// <summary>
	/// Result codes of a step; the values are SQLite's own, so any other code comes through as its
	/// number.
	/// </summary>
	public enum SQLiteResult
	{
		OK = raw.SQLITE_OK,
		ERROR = raw.SQLITE_ERROR,
		BUSY = raw.SQLITE_BUSY,
		ROW = raw.SQLITE_ROW,
		DONE = raw.SQLITE_DONE,
	}

	public interface ISQLiteConnection : IDisposable
	{
		/// <summary>
		/// Compiles one SQL statement; throws when SQLite rejects it.
		/// </summary>
		ISQLiteStatement Prepare(string sql);
	}

	public interface ISQLiteStatement : IDisposable
	{
		/// <summary>
		/// Runs the statement to its next row; gives ROW while there are rows, then DONE, or the
		/// error code.
		/// </summary>
		SQLiteResult Step();

		/// <summary>
		/// Binds a parameter by its 1-based position.
		/// </summary>
		void Bind(int index, object value);

		/// <summary>
		/// The value of a column of the current row: long, double, string, byte[] or null.
		/// </summary>
		object this[int index] { get; }

		/// <summary>
		/// Number of columns the statement yields.
		/// </summary>
		int ColumnCount { get; }

		/// <summary>
		/// Number of columns of the current row; 0 when the last step gave no row.
		/// </summary>
		int DataCount { get; }
	}

	/// <summary>
	/// A connection to one database file, created when it does not exist yet.
	/// </summary>
	public class SQLiteConnection : ISQLiteConnection
	{
		static SQLiteConnection()
		{
			Batteries_V2.Init();
		}

		private sqlite3 _Db;

		public SQLiteConnection(string fileName)
		{
			int rc = raw.sqlite3_open(fileName, out _Db);
			if (rc != raw.SQLITE_OK)
			{
				string message = raw.sqlite3_errmsg(_Db).utf8_to_string();
				_Db.Dispose();
				throw new InvalidOperationException("Could not open " + fileName + ": " + message);
			}
		}

		public ISQLiteStatement Prepare(string sql)
		{
			sqlite3_stmt stmt;
			int rc = raw.sqlite3_prepare_v2(_Db, sql, out stmt);
			if (rc != raw.SQLITE_OK)
			{
				stmt?.Dispose();
				throw new InvalidOperationException(raw.sqlite3_errmsg(_Db).utf8_to_string() + " in: " + sql);
			}
			return new SQLiteStatement(stmt);
		}

		public void Dispose()
		{
			_Db?.Dispose();
			_Db = null;
		}
	}

	internal class SQLiteStatement : ISQLiteStatement
	{
		private sqlite3_stmt _Stmt;

		internal SQLiteStatement(sqlite3_stmt stmt)
		{
			_Stmt = stmt;
		}

		public SQLiteResult Step()
		{
			return (SQLiteResult)raw.sqlite3_step(_Stmt);
		}

		public void Bind(int index, object value)
		{
			int rc;
			switch (value)
			{
				case null:
					rc = raw.sqlite3_bind_null(_Stmt, index);
					break;
				case string s:
					rc = raw.sqlite3_bind_text(_Stmt, index, s);
					break;
				case byte[] b:
					rc = raw.sqlite3_bind_blob(_Stmt, index, b);
					break;
				case bool flag:
					rc = raw.sqlite3_bind_int64(_Stmt, index, flag ? 1 : 0);
					break;
				case double d:
					rc = raw.sqlite3_bind_double(_Stmt, index, d);
					break;
				case float f:
					rc = raw.sqlite3_bind_double(_Stmt, index, f);
					break;
				case decimal m:
					rc = raw.sqlite3_bind_double(_Stmt, index, (double)m);
					break;
				case IConvertible c when value is sbyte || value is byte || value is short || value is ushort
					|| value is int || value is uint || value is long:
					rc = raw.sqlite3_bind_int64(_Stmt, index, c.ToInt64(null));
					break;
				default:
					throw new ArgumentException("Unable to bind a parameter of type " + value.GetType().FullName);
			}
			if (rc != raw.SQLITE_OK)
			{
				throw new InvalidOperationException("Could not bind parameter " + index + " (" + rc + ")");
			}
		}

		public object this[int index]
		{
			get
			{
				switch (raw.sqlite3_column_type(_Stmt, index))
				{
					case raw.SQLITE_INTEGER:
						return raw.sqlite3_column_int64(_Stmt, index);
					case raw.SQLITE_FLOAT:
						return raw.sqlite3_column_double(_Stmt, index);
					case raw.SQLITE_TEXT:
						return raw.sqlite3_column_text(_Stmt, index).utf8_to_string();
					case raw.SQLITE_BLOB:
						return raw.sqlite3_column_blob(_Stmt, index).ToArray();
					default:
						return null;
				}
			}
		}

		public int ColumnCount => raw.sqlite3_column_count(_Stmt);

		public int DataCount => raw.sqlite3_data_count(_Stmt);

		public void Dispose()
		{
			_Stmt?.Dispose();
			_Stmt = null;
		}
	}
}
