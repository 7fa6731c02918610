/*
 * Accessor for objects that can return their IListViewModel.
 */
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Common.Graphics.ListView
{
	public interface IGetListViewModel
	{
		IListViewModel GetListViewModel();
	}
}
