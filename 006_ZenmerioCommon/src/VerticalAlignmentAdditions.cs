namespace Zenmerio.Common
{
	public static class VerticalAlignmentAdditions
	{
		/// <summary>
		/// Where down a height the alignment puts its anchor: top 0, centre 0.5, bottom 1. The
		/// baseline sits at the bottom of a box, so it counts as 1 too.
		/// </summary>
		public static float Multiplier(this VerticalAlignmentEnum alignment)
		{
			switch (alignment)
			{
				case VerticalAlignmentEnum.Top:
					return 0;
				case VerticalAlignmentEnum.Center:
					return 0.5f;
				default:
					return 1;
			}
		}

		/// <summary>
		/// The top of an inner height placed in an outer one by the alignment: 100 and 20
		/// centred give 40.
		/// </summary>
		public static float GetRelativeY(this VerticalAlignmentEnum alignment, float outerHeight, float innerHeight)
		{
			return (outerHeight - innerHeight) * alignment.Multiplier();
		}
	}
}
