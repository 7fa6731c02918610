/*
 * Holds a settable database file name and does nothing else.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
	public class DB
	{
		public DB()
		{
		}
		public string Filename { get; set; }
	}
}
