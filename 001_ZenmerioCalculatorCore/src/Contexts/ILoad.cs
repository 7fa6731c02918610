
namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * Load the context's state from the database.
	 * The database is specific by the values inYY of ElementDatabasePack and KeyScheme.
	 * Each context writes to its own SQLite table.
	 */
	public interface ILoad
	{
		/// <summary>
		/// Counterpart of ISave.SaveToDB, reading the context's state from its own table.
		/// </summary>
		void LoadFromDB();
	}
}
