/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Zenmerio.DataLayer {
public class LeafAdditions
	{
		public LeafAdditions ()
		{
		}
	}
}
