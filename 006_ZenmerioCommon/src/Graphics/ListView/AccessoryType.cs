namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// The kind of accessory shown on a list cell.
	/// </summary>
	public enum AccessoryType
	{
		/// <summary>
		/// None shows no accessory on the cell.
		/// </summary>
		None,
		InfoButton,
		Submenu,
		Other,
		TrashCan
	}
}
