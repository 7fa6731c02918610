/*
 * Flag tests over InvalidationType: each Has method masks one flag, so a value with several flags
 * set answers true to each of them. IsNone compares exactly with None.
 */
namespace Zenmerio.Common.Graphics
{
	public static class InvalidationTypeAdditions
	{
		public static bool IsNone(this InvalidationType type) { return type == InvalidationType.None; }
		public static bool HasBackground(this InvalidationType type) { return (type & InvalidationType.Background) != 0; }
		public static bool HasDraw(this InvalidationType type) { return (type & InvalidationType.Draw) != 0; }
		public static bool HasFrame(this InvalidationType type) { return (type & InvalidationType.Frame) != 0; }
		public static bool HasScrollPosition(this InvalidationType type) { return (type & InvalidationType.ScrollPosition) != 0; }
		public static bool HasListCells(this InvalidationType type) { return (type & InvalidationType.ListCells) != 0; }
		public static bool HasListSelection(this InvalidationType type) { return (type & InvalidationType.ListSelection) != 0; }
		/// <summary>
		/// True if any list-related flag is set: scroll position, list cells or list selection.
		/// </summary>
		public static bool HasAnyList(this InvalidationType type) { return type.HasScrollPosition() || type.HasListCells() || type.HasListSelection(); }
		/// <summary>
		/// HasFlag requires every bit of Visibility to be set, whereas the masks above accept any
		/// overlapping bit.
		/// </summary>
		public static bool HasVisibility(this InvalidationType type) { return type.HasFlag(InvalidationType.Visibility); }
	}
}
