/*
 * Looks for a window model through a list view model's selection handler, giving null when the
 * handler does not implement IGetWindowModel.
 */
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core
{
	public static class ListViewModelCalculatorAdditions
	{
		#region IGetWindowModel

		public static IGetWindowModel TryFindWindowModel(this ListViewModel lvm)
		{
			var sh = lvm.TryGetSelectionHandler();
			return sh as IGetWindowModel;
		}

		#endregion
	}
}
