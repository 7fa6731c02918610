/*
 * Lists two line-break modes, None and CharacterWrap.
 */
namespace Zenmerio.Common
{
	public enum LineBreakMode
	{
		None,
		CharacterWrap
	}
}
