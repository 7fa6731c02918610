/*
 * Runs an evaluation through ExpressionEvaluator.EvaluateGeneric with a pluggable policy for
 * exceptions. Evaluate calls Before, evaluates, and passes any exception to Catch. Finally runs in
 * a finally block whether or not anything threw, and the result is then hard-checked for null.
 * Subclasses either turn the exception into an ErrorWrapper carrying its message or rethrow it,
 * and one variant brackets the evaluation with CommonDebug break-count increments and decrements.
 * Shared instances are exposed through ExceptionCatchingStrategies.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    using System;
    using Zenmerio.Common.Debugging;
    using TreeTokens;

    internal static class ExceptionCatchingStrategies
    {
        /// <summary>
        /// BreakThenErrorWrapper holds a plain ReturnErrorWrapper with no Before or Finally hooks.
        /// ErrorWrapper holds the variant that raises the break count during evaluation.
        /// </summary>
        public static ExceptionCatchingStrategy BreakThenErrorWrapper { get; } = new ReturnErrorWrapper();
        public static ExceptionCatchingStrategy ErrorWrapper { get; } = new ReturnErrorWrapperWithoutBreaking();
        public static ExceptionCatchingStrategy Rethrow { get; } = new Rethrow();
        public static ExceptionCatchingStrategy BreakThenRethrow { get; } = new BreakThenRethrow();
    }

    internal abstract class ExceptionCatchingStrategy
    {
        public abstract IWrapper Catch(Exception e);

        public virtual void Finally()
        { }

        public virtual void Before()
        { }

        /// <summary>
        /// Evaluates the Expression, catching exceptions (if any) with Catch, and doing finally before exit and before before entry.
        /// </summary>
        public IWrapper Evaluate(TokenExpression te, EvaluationContext context)
        {
            IWrapper result = null;
            Before();
            try
            {
                result = ExpressionEvaluator.EvaluateGeneric(te, context);
            }
            catch (Exception e)
            {
                result = Catch(e);
            }
            finally
            {
                Finally();
            }
            // A Catch override returning null would trip this check. Rethrow never gets here,
            // because it throws from Catch after Finally has run.
            CommonDebug.HardNullCheck(result);
            return result;
        }
    }

    internal class Rethrow : ExceptionCatchingStrategy
    {
        public override IWrapper Catch(Exception e)
        {
            throw e;
        }
    }

    internal class ReturnErrorWrapper : ExceptionCatchingStrategy
    {
        public override IWrapper Catch(Exception e)
        {
            return new ErrorWrapper(e.Message);
        }
    }

    internal class ReturnErrorWrapperWithoutBreaking : ReturnErrorWrapper
    {
        /// <summary>
        /// Paired with Finally, which Evaluate runs in a finally block, so the count comes back
        /// down even if evaluation or Catch throws.
        /// </summary>
        public override void Before()
        {
            CommonDebug.IncrementBreakCount();
        }

        public override void Finally()
        {
            CommonDebug.DecrementBreakCount();
        }
    }

    internal class BreakThenRethrow : Rethrow
    {
        public override IWrapper Catch(Exception e)
        {
            return base.Catch(e);
        }
    }
}
