using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics
{
	public interface IGetNativeListOffset
	{
		/// <summary>
		/// Where the native list showing this is scrolled to.
		/// </summary>
		IListViewScrollPosition GetNativeListOffset();
	}
}
