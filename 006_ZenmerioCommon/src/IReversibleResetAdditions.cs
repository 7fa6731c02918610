namespace Zenmerio.Common
{
	public static class IReversibleResetAdditions
	{
		/// <summary>
		/// Does what GetResetState offers: at defaults it undoes a previous reset; away from
		/// defaults it resets, even when an earlier reset could be undone; at defaults with nothing
		/// to restore this does nothing.
		/// </summary>
		public static void ToggleResetState(this IReversibleReset resettable, bool recursive)
		{
			if (resettable.CanUnreset(recursive) && resettable.HasDefaultState(recursive))
			{
				resettable.Unreset(recursive);
			}
			else if (!resettable.HasDefaultState(recursive))
			{
				resettable.Reset(false, recursive);
			}
		}

		/// <summary>
		/// CanUnreset is reported only at defaults. Away from defaults the state is CanReset even
		/// when an unreset is possible.
		/// </summary>
		public static ReversibleResetState GetResetState(this IReversibleReset reset, bool recursively)
		{
			var result = new ReversibleResetState();
			var restoreState = reset.CanUnreset(recursively);
			if (reset.HasDefaultState(recursively))
			{
				if (restoreState)
				{
					result = ReversibleResetState.CanUnreset;
				}
				else
				{
					result = ReversibleResetState.DefaultValues;
				}
			}
			else
			{
				result = ReversibleResetState.CanReset;
			}
			return result;
		}

		public static void CompleteReset(this IReversibleReset resettable)
		{
			// A complete reset, always applied recursively.
			resettable.Reset(hard: true, recursive: true);
		}
	}
}
