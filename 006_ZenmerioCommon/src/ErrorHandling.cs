/*
 * Error response choices: none, breakpoint, or exception.
 */
namespace Zenmerio.Common
{
	public enum ErrorHandling	
	{
		None,
		BreakPoint,
		Exception
	}
}
