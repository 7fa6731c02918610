using Zenmerio.Common.Exceptions;
using Zenmerio.Common.Tree;

namespace Zenmerio.DataLayer
{
	/// <summary>
	/// An empty class with no members.
	/// </summary>
	public class LeafAdditions
	{
	}

}
