/*
 * Extension that walks a stack's fragments and gets each one's NameForObject description.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Droid
{
	public static class AndroidTabContextStackExtensions
	{
		public static
			void DebugLogFragments(this AndroidTabContextStack stack)
		{
			foreach (var f in stack.Fragments)
			{
				var description = f.NameForObject();
			}
		}
	}
}
