/*
 * Hands out SQLite connections through a getter that each platform sets, fixes the file names
 * those connections open, and provides a named lock object for serializing work on the default
 * database. The Save extension ties these together: it takes the default lock, opens a connection
 * to calculator.db, saves the table through it and disposes the connection before the lock is
 * released.
 */
using System;
using SQLitePCL;
using Zenmerio.DataLayer.SQLite;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public static class CalculatorSQLiteHelper
    {
        #region provided by platforms
        //to be provided and set by the platforms
        public static Func<string, ISQLiteConnection> ConnectionGetter { get; set; } 
        #endregion

        #region access helpers
        /// <summary>
        /// True once a platform has assigned ConnectionGetter; _NewConnection checks it so that an
        /// unset getter yields a null connection rather than a call through a null delegate.
        /// </summary>
        public static bool CanOpenSQLiteConnection
        {
            get
            {
                var provider = ConnectionGetter;
                var result = provider != null;
                return result;
            }
        }

        private static ISQLiteConnection _NewConnection(string filename)
        {
            var can = CanOpenSQLiteConnection;
            ISQLiteConnection result = null;
            if (can)
            {
            	var provider = ConnectionGetter;
                result = provider(filename);
            }
            return result;
        }

        public static ISQLiteConnection NewConnection
        {
            get
            {
                var defaultFile = "calculator.db";
                var result = _NewConnection(defaultFile);
                return result;
            }
        }

        /// <summary>
        /// Passes a relative path to the same platform getter, which alone decides how that name
        /// maps to a file.
        /// </summary>
        public static ISQLiteConnection NewReferenceConnection
        {
            get
            {
                var defaultFile = "../databases/reference.db";
                var result = _NewConnection(defaultFile);
                return result;
            }
        }
        #endregion

        #region object for locking
        public static object LockObjectForConnectionName(string name)
        {
            var result = StaticNamedLock.NamedObject(name);
            return result;
        }

        /// <summary>
        /// Uses the same name as the file NewConnection opens, so code that locks here and code
        /// that asks StaticNamedLock for "calculator.db" directly, as SQLiteTables.Load does, ask
        /// for one and the same name.
        /// </summary>
        public static object LockObjectForDefaultConnection
        {
            get
            {
                var connectionName = "calculator.db";
                var result = LockObjectForConnectionName(connectionName);
                return result;
            }
        } 
        #endregion

        #region KeyValueTable recording
        /// <summary>
        /// The lock is taken before the connection is opened and held until the connection has been
        /// disposed.
        /// </summary>
        public static void Save(this ITable This)
        {
            lock (LockObjectForDefaultConnection)
            {
                using (var connection = CalculatorSQLiteHelper.NewConnection)
                {
                    This.Save(connection);
                }
            }
        } 
        #endregion
    }
}
