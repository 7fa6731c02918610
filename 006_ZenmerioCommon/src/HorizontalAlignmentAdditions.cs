namespace Zenmerio.Common
{
	public static class HorizontalAlignmentAdditions
	{
		/// <summary>
		/// Where along a width the alignment puts its anchor: left 0, centre 0.5, right 1.
		/// </summary>
		public static float Multiplier(this HorizontalAlignmentEnum alignment)
		{
			switch (alignment)
			{
				case HorizontalAlignmentEnum.Left:
					return 0;
				case HorizontalAlignmentEnum.Right:
					return 1;
				default:
					return 0.5f;
			}
		}
	}
}
