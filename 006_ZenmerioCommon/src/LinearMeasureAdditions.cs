namespace Zenmerio.Common
{
	public static class LinearMeasureAdditions
	{
		public static LinearMeasure AsLinearMeasure (this float p)
		{
			return (LinearMeasure)p;
		}

		/// <summary>
		/// Takes the other measure whenever this one is empty or smaller. On equal values this one
		/// is kept.
		/// </summary>
		public static LinearMeasure MaxDefined (
            this LinearMeasure This,
            LinearMeasure otherMeasure
        )
		{
			if (This.IsEmpty || (float)This < (float)otherMeasure) {
				return otherMeasure;
			}
			return This;
		}


		/// <summary>
		/// Returns round (measure * multiplyBy), but where it tries to return
		/// one for positive values close to 0.
		/// </summary>
		public static LinearMeasure MultiplyAndRound (
			this LinearMeasure measure, float multiplyBy,
			bool minimumOf1 = false
		)
		{
			// The rounding happens on the float value, which is then cast back to a measure.
			return (LinearMeasure)FloatAdditions.MultiplyAndRound ((float)measure, multiplyBy, minimumOf1);
		}
	}

}
