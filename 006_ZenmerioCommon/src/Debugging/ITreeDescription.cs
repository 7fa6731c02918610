using System.Collections.Generic;

namespace Zenmerio.Common.Debugging
{
	/// <summary>
	/// Debug tree dump contract: each node gives a one-line description and its explorable
	/// children, and says whether that must run on the main thread.
	/// </summary>
	public interface ITreeDescription
	{
		/// <summary>
		/// Gets a string containing brief description of this class and its specific content (like the string of a Text element), but excluding the description of its descendants which will be handled via the other parts of this interface, and also not including the tree depth (which is handled by the places that call these methods).
		/// </summary>
		/// <returns>
		/// The shortString.
		/// </returns>
		string ToShortString();

		/// <summary>
		/// Return all children that you want to appear in the tree exploration, or return null if this object's ToShortString() result is sufficient and the object does not have an explorable tree.
		/// </summary>
		/// <returns>
		/// The treeDescriptionChildren.
		/// </returns>
		IEnumerable<object> GetTreeDescriptionChildren();

		/// <summary>
		/// Return true if this object's GetTreeDescriptionChildren method, or this object's ToShortString() method, should only be called from the main thread (GUI thread); return false otherwise.
		/// </summary>
		/// <returns>
		/// The showMainThread.
		/// </returns>
		bool RequiresMainThreadForTreeDescription();

	}
}
