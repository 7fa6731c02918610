/*
 * Runs IsSane and routes a failure through HandleError. With the default BreakPoint, HandleError
 * takes no action, so the call just returns false.
 */
namespace Zenmerio.Common
{
	public static class ISanityCheckAdditions
	{
		public static bool SanityCheck(
			this ISanityCheck obj,
			ErrorHandling handling = ErrorHandling.BreakPoint)
		{
			bool isSane = obj.IsSane();
			if (!isSane)
			{
				handling.HandleError();
			}
			return isSane;
		}
	}
}
