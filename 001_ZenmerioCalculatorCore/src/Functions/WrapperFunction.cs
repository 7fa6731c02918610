/*
 * Base class for calculator functions. FList dispatches on argument count to F0, F1, F2, F3 or
 * F4Plus. By default these return an error wrapper naming the function and the count, or they fold
 * through F2 when the function is associative. Subclasses that compute by type write into the
 * shared _Result slot through the _SetResult overloads. These overloads mutate a result wrapper of
 * the same kind in place when one is already held, so a wrapper returned earlier by GetResult can
 * change on the next evaluation. WrapperFunctionAdditions adds result cloning and a left fold for
 * associative functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions
{
    internal abstract class WrapperFunction : IWrapperFunction, IFunction, IGetVerb, IGetConjunction, IGetFunctionName, IDerivative
    {
        public abstract string GetParserName();
        public abstract int MinimumNumberOfArguments { get; }
        public abstract string FunctionName { get; }

        public virtual IWrapper Derivative(IWrapper arg)
        {
            return null;
        }

        public virtual IWrapper Identity => null;

        public virtual IWrapperFunction CloneWrapperFunction()
        {
            // A fresh instance is built with the type's parameterless constructor, so no result or
            // other instance state carries over to the clone.
            return (IWrapperFunction)Activator.CreateInstance(GetType());
        }

        public virtual bool IsAssociative => false;
        public virtual bool IsCommutative => false;
        /// <summary>
        /// Arguments may be reordered only when both associativity and commutativity hold.
        /// </summary>
        public virtual bool CanSortArguments => IsAssociative && IsCommutative;

        public virtual IWrapper PartialDerivativeInternal(int argIndex, ListWrapper wrappedArgs)
        {
            return Wrappers.Error($"Don't know the derivative of {FunctionName}");
        }

        public virtual void ApplyWindowModel(IGetWindowModel model)
        {
        }

        public bool EqualsWrapperFunction(IWrapperFunction other)
        {
            // Only the runtime types are compared, so any two instances of the same subclass count
            // as equal.
            return GetType() == other.GetType();
        }

        protected virtual string DefaultErrorMessage()
        {
            return "Evaluation error!";
        }

        public virtual SimplificationModel SimplificationModel => null;

        public virtual bool ContainsTrig()
        {
            return false;
        }

        protected virtual ErrorWrapper CreateErrorWrapper(int nVariables)
        {
            // For example, a function named "absolute value" called with 3 arguments gives the
            // message "absolute value(3 inputs)".
            string name = FunctionName ?? "Unknown function";
            return new ErrorWrapper(name + "(" + nVariables + " inputs)");
        }

        public virtual IWrapper F0(IEvaluationParameter parameter)
        {
            return CreateErrorWrapper(0);
        }

        public virtual IWrapper F1(IEvaluationParameter parameter, IWrapper x)
        {
            return CreateErrorWrapper(1);
        }

        public virtual IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            return CreateErrorWrapper(2);
        }

        public virtual IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z)
        {
            IWrapper result;
            if (IsAssociative)
            {
                // Associative functions fold left through F2, giving F2(F2(x, y), z).
                result = F2(parameter, F2(parameter, x, y), z);
            }
            else
            {
                // Non-associative functions pass on the first error among the arguments, if there
                // is one, before falling back to the arity error.
                result = IWrapperAdditions.FirstError(x, y, z);
                if (result == null)
                {
                    result = CreateErrorWrapper(3);
                }
            }
            return result;
        }

        public virtual IWrapper F4Plus(IEvaluationParameter parameter, List<IWrapper> arguments)
        {
            IWrapper result = null;
            if (IsAssociative)
            {
                result = this.EvaluateAssociative(parameter, arguments.ToArray());
            }
            else
            {
                // The loop does not stop at the first error, so the last error argument in the
                // list is the one returned.
                foreach (IWrapper argument in arguments)
                {
                    if (argument != null && argument.IsError())
                    {
                        result = argument;
                    }
                }
                result = result ?? CreateErrorWrapper(arguments.Count);
            }
            return result;
        }

        public virtual IWrapper FList(IEvaluationParameter parameter, List<IWrapper> arguments)
        {
            // A null list is treated as zero arguments and goes to F0.
            switch (arguments?.Count ?? 0)
            {
                case 0:
                    return F0(parameter);
                case 1:
                    return F1(parameter, arguments[0]);
                case 2:
                    return F2(parameter, arguments[0], arguments[1]);
                case 3:
                    return F3(parameter, arguments[0], arguments[1], arguments[2]);
                default:
                    return F4Plus(parameter, arguments);
            }
        }

        /// <summary>
        /// A single mutable result slot shared by every evaluation on this instance. Later
        /// _SetResult calls reuse or replace whatever it holds.
        /// </summary>
        protected IWrapper _Result { get; set; }

        public void _SetResultWrapper(IWrapper leaf)
        {
            _Result = leaf;
        }

        public void _SetInfiniteResult()
        {
            _SetResult(double.PositiveInfinity);
        }

        public void _SetNegativeInfiniteResult()
        {
            _SetResult(double.NegativeInfinity);
        }

        protected void _SetResult(UnevaluatedFunction result)
        {
            _SetResultWrapper(new FunctionWrapper(result));
        }

        protected void _SetResult(Fraction<BigIntegerWrapper> result)
        {
            // When a FractionWrapper is already held, its payload is overwritten in place instead
            // of allocating a new wrapper.
            var wrapper = GetResult() as FractionWrapper;
            if (wrapper == null)
            {
                wrapper = new FractionWrapper(result);
                _SetResultWrapper(wrapper);
            }
            else
            {
                wrapper.GetPayload().CopyFrom(result);
            }
        }

        protected void _SetResult(int result)
        {
            // Widened to BigInteger so the overflow-to-infinity checks below also apply.
            _SetResult((BigInteger)result);
        }

        protected void _SetResult(bool value)
        {
            var wrapper = GetResult() as BoolWrapper;
            if (wrapper == null)
            {
                wrapper = new BoolWrapper(value);
                _SetResultWrapper(wrapper);
            }
            else
            {
                wrapper.SetPayload(value);
            }
        }

        protected void _SetResult(double value)
        {
            var wrapper = GetResult() as DoubleWrapper;
            if (wrapper == null)
            {
                wrapper = Wrappers.Double(value);
                _SetResultWrapper(wrapper);
            }
            else
            {
                wrapper.SetPayload(value);
            }
        }

        protected void _SetResult(double value, int sigFigs)
        {
            // int.MaxValue means no significant-figure limit, so a plain double result is stored.
            if (sigFigs == int.MaxValue)
            {
                _SetResult(value);
            }
            else
            {
                // The significant-figure path always allocates a new wrapper and never reuses the
                // previous result.
                var wrapper = new SigFigDoubleWrapper(new SigFigDouble(value, sigFigs));
                _Result = wrapper;
            }
        }

        protected void _SetResult(Complex value)
        {
            var wrapper = GetResult() as ComplexWrapper;
            if (wrapper == null)
            {
                wrapper = new ComplexWrapper(value);
                _SetResultWrapper(wrapper);
            }
            else
            {
                wrapper.SetPayload(value);
            }
        }

        protected void _SetResult(BigInteger value)
        {
            // Values beyond TooBig or TooNegative become positive or negative infinity instead of
            // an exact integer.
            if (value > BigIntegerAdditions.TooBig)
            {
                _SetInfiniteResult();
            }
            else if (value < BigIntegerAdditions.TooNegative)
            {
                _SetNegativeInfiniteResult();
            }
            else
            {
                IWrapper previous = GetResult();
                // The previous result is passed to Wrappers.BigInteger along with the new value.
                _SetResultWrapper(Wrappers.BigInteger(value, previous));
            }
        }

        protected void _SetResultFraction(BigInteger numerator, BigInteger denominator)
        {
            IWrapper previous = GetResult();
            IWrapper result = Wrappers.BigFraction(numerator, denominator, previous);
            // A zero numerator keeps the exact fraction even if the denominator is out of range.
            // Otherwise an out-of-range numerator or denominator turns the result into a double.
            if (numerator != BigInteger.Zero)
            {
                if (numerator.IsTooBigOrTooNegative() || denominator.IsTooBigOrTooNegative())
                {
                    result = result.ToDoubleWrapper(WrapperConversionType.Default);
                }
            }
            _SetResultWrapper(result);
        }

        protected void _SetResultFraction(BigIntegerWrapper numerator, BigIntegerWrapper denominator)
        {
            IWrapper previous = GetResult();
            IWrapper result = Wrappers.BigFraction(numerator, denominator, previous);
            // This overload checks the range before zero, but the outcome is the same as the
            // BigInteger overload above.
            if (numerator.GetPayload().IsTooBigOrTooNegative() || denominator.GetPayload().IsTooBigOrTooNegative())
            {
                if (!numerator.IsZero())
                {
                    result = result.ToDoubleWrapper(WrapperConversionType.Default);
                }
            }
            _SetResultWrapper(result);
        }

        protected void _SetResultString(string value)
        {
            IWrapper previous = GetResult();
            IWrapper result = Wrappers.String(value, previous);
            _SetResultWrapper(result);
        }

        protected void VisitError(ErrorWrapper error)
        {
            // Only the message is copied, so the stored error wrapper is not the same instance as
            // the incoming one.
            string message = error.GetPayload();
            _SetError(message);
        }

        public IWrapper GetResult()
        {
            return _Result;
        }

        internal void _SetError(string value)
        {
            // An ErrorWrapper that is already held has its message replaced in place.
            var wrapper = GetResult() as ErrorWrapper;
            if (wrapper == null)
            {
                wrapper = new ErrorWrapper(value);
                _SetResultWrapper(wrapper);
            }
            else
            {
                wrapper.SetPayload(value);
            }
        }

        protected void _SetInvalidMatrixError(IWrapper supposedToBeMatrixButIsnt)
        {
            string matrixError = ErrorMessages.InvalidOrNonMatrixError(supposedToBeMatrixButIsnt);
            // The message reads as the function name, then " -- ", then the matrix error text.
            string message = FunctionName + " -- " + matrixError;
            _SetError(message);
        }

        public virtual string GetVerb()
        {
            return FunctionName;
        }

        public virtual ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            // By default continuity is not promised for any input. Subclasses such as Abs override
            // this.
            return ContinuityType.MaybeNotContinuous;
        }

        public virtual string GetConjunction()
        {
            return "and";
        }
    }

    internal static class WrapperFunctionAdditions
    {
        public static void _CloneResult(this WrapperFunction function, IWrapper resultToClone)
        {
            // The current result is passed in so the helper can either become a clone of
            // resultToClone or create a new clone.
            IWrapper result = IWrapperAdditions.CreateOrBecomeClone(function.GetResult(), resultToClone);
            function._SetResultWrapper(result);
        }

        public static IWrapper EvaluateAssociative(this WrapperFunction function, IEvaluationParameter parameter, params IWrapper[] args)
        {
            IWrapper result;
            if (args.Count() == 0)
            {
                // With no arguments the function's Identity is returned, which is null unless the
                // subclass overrides it.
                result = function.Identity;
            }
            else if (args.Count() == 1)
            {
                // A single argument is returned as is, without calling F2 and without cloning.
                result = args[0];
            }
            else
            {
                // Two or more arguments fold from the left. For example, a, b, c, d gives
                // F2(F2(F2(a, b), c), d).
                result = function.F2(parameter, args[0], args[1]);
                foreach (IWrapper arg in args.Skip(2))
                {
                    result = function.F2(parameter, result, arg);
                }
            }
            return result;
        }
    }
}
