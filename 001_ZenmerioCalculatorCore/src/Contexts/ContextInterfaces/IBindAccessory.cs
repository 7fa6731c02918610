namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Target of AccessoryBinding
	 */
	public interface IAccessoryBindingTarget
	{
		void AccessoryButtonTapped(int position);
	}

	/**
	 * A domain object which is allows display of an accessory to its cell view.
	 */
	public interface IBindAccessory
	{
		/// <summary>
		/// index is the cell's position; the target's AccessoryButtonTapped also receives a
		/// position.
		/// </summary>
		void BindAccessory(IAccessoryBindingTarget target, int index);
	}
}
