/*
 * How far native element unregistration goes: none, top level, or recursive.
 */
namespace Zenmerio.Common.Graphics
{
	public enum NativeElementUnregistrationHandling
	{
		None,
		TopLevelOnly,
		Recursive
	}
}
