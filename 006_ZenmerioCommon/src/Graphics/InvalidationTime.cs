/*
 * Three shared strategies answer whether to invalidate now and whether to prepare for it: None
 * answers no to both, Later only prepares, and Now does both. FromBool maps true to Now and false
 * to None, so Later comes only from NotNow or from direct use.
 */
namespace Zenmerio.Common.Graphics
{
	public abstract class InvalidationTime
	{
		public abstract bool ShouldInvalidateNow { get; }
		public abstract bool ShouldPrepareForInvalidation { get; }

		public virtual InvalidationTime NotNow()
		{
			return this;
		}
	}

	class InvalidationTimeLater : InvalidationTime
	{
		public override bool ShouldInvalidateNow { get { return false; } }

		public override bool ShouldPrepareForInvalidation { get { return true; } }
	}
	class InvalidationTimeNone : InvalidationTime
	{
		public override bool ShouldInvalidateNow { get { return false; } }

		public override bool ShouldPrepareForInvalidation { get { return false; } }
	}
	class InvalidationTimeNow : InvalidationTime
	{
		public override bool ShouldInvalidateNow { get { return true; } }

		public override bool ShouldPrepareForInvalidation { get { return true; } }

		/// <summary>
		/// Downgrades Now to Later, keeping the preparation but dropping the immediate
		/// invalidation, while the base version returns None and Later unchanged.
		/// </summary>
		public override InvalidationTime NotNow()
		{
			return InvalidationTimes.Later;
		}
	}

	public static class InvalidationTimes
	{
		public static InvalidationTime FromBool(bool b)
		{
			return b ? Now : None;
		}
		public static InvalidationTime None { get; } = new InvalidationTimeNone();
		public static InvalidationTime Later { get; } = new InvalidationTimeLater();
		public static InvalidationTime Now { get; } = new InvalidationTimeNow();
	}
}
