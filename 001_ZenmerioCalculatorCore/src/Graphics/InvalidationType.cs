/*
 * Describes how far an invalidation reaches. Each type says whether to invalidate now, whether to
 * prepare for a later invalidation, and which type children receive. None hands down None, Later
 * hands down Later, and Now hands down Later, so the element given Now invalidates at once while
 * its children are only prepared. InvalidationTypes holds one shared instance of each type.
 */
namespace Zenmerio.Calculator.Core.Graphics
{
    public abstract class InvalidationType
    {
        public abstract InvalidationType InvalidationTypeForChildren { get; }
        public abstract bool ShouldInvalidate { get; }
        public abstract bool ShouldPrepareForInvalidation { get; }
    }

    internal class InvalidationTypeNone : InvalidationType
    {
        public InvalidationTypeNone()
        {
        }

        public override InvalidationType InvalidationTypeForChildren
        {
            get { return this; }
        }

        public override bool ShouldInvalidate
        {
            get { return false; }
        }

        public override bool ShouldPrepareForInvalidation
        {
            get { return false; }
        }
    }

    internal class InvalidationTypeLater : InvalidationType
    {
        public InvalidationTypeLater()
        {
        }

        public override InvalidationType InvalidationTypeForChildren
        {
            get { return this; }
        }

        public override bool ShouldInvalidate
        {
            get { return false; }
        }

        public override bool ShouldPrepareForInvalidation
        {
            get { return true; }
        }
    }

    internal class InvalidationTypeNow : InvalidationType
    {
        public InvalidationTypeNow()
        {
        }

        /// <summary>
        /// Children receive Later rather than Now.
        /// </summary>
        public override InvalidationType InvalidationTypeForChildren
        {
            get { return InvalidationTypes.Later; }
        }

        public override bool ShouldInvalidate
        {
            get { return true; }
        }

        public override bool ShouldPrepareForInvalidation
        {
            get { return true; }
        }
    }

    public static class InvalidationTypes
    {
        public static InvalidationType None { get; } = new InvalidationTypeNone();
        public static InvalidationType Later { get; } = new InvalidationTypeLater();
        public static InvalidationType Now { get; } = new InvalidationTypeNow();

        /// <summary>
        /// Maps true to Now and false to None; Later is never produced here.
        /// </summary>
        public static InvalidationType FromBool(bool b)
        {
            if (b)
            {
                return Now;
            }
            return None;
        }
    }
}
