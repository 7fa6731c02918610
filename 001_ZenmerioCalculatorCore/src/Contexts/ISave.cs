
namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * Save the context's state to the database.
	 * The database is specific by the values inYY of ElementDatabasePack and KeyScheme.
	 * Each context writes to its own SQLite table.
	 */
	public interface ISave
	{
		/// <summary>
		/// Counterpart of ILoad.LoadFromDB, which reads back what this writes.
		/// </summary>
		void SaveToDB();
	}
}
