/*
 * Returns the object's content as an HTML string.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IHTML
	{
		string GetHTML ();
	}
}
