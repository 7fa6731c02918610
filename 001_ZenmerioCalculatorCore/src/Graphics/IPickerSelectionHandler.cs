using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics.Picker
{
	/**
	 * An object which responds to item selections within IPickerElement.
	 */
	public interface IPickerSelectionHandler
	{
		/// <summary>
		/// column and row are indices within the picker.
		/// </summary>
		void PickerItemSelected (int column, int row);
	}
}
