/*
 * Null guards that report true only when every reference passed is non-null, for two, three or
 * four arguments.
 */
namespace Zenmerio.Common
{
	public static class Checks
	{
		public static bool AllNotNull(object x, object y) => x != null && y != null;

		public static bool AllNotNull(object x, object y, object z) => x != null && y != null && z != null;

		public static bool AllNotNull(object w, object x, object y, object z) => w != null && x != null && y != null && z != null;
	}
}
