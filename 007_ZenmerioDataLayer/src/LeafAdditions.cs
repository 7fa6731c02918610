
/*
 * Declares a public class with no members in the data layer.
 */
namespace Zenmerio.DataLayer
{
	public class LeafAdditions
	{
	}

}
