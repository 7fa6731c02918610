namespace Zenmerio.Common.Graphics.ListView
{
	public interface ISelectItem
	{
		void SelectItem (int position);
	}

	/**
	 * A domain object which binds item selection to its cell view.
	 */
	public interface IBindSelectItem
	{
		/// <summary>
		/// index identifies the cell; the target's SelectItem takes an int position.
		/// </summary>
		void BindSelectItem(ISelectItem target, int index);
	}
}
