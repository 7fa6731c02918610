/*
 * Defines a base that sends every fixed-arity entry point into one list-taking method, plus three
 * calculator functions. ArgumentListFunction turns F0 through F3 and F4Plus calls into a List and
 * passes it to FList, so a subclass such as HeldFunction overrides only FList. Equal compares two
 * arguments with MathEquals and returns a boolean wrapper. LimitDomain reads the value of the
 * single variable in the evaluation parameter. It returns its first argument only when that value
 * lies in the half-open range given by the other two.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// Works just like an Additive function, except that we only
    /// implement F(List) ourselves. This way, the person who uses
    /// ArgumentListFunction must write F(List) and
    /// nothing else, and they will
    /// get free handling for all the other cases.
    /// </summary>
    internal abstract class ArgumentListFunction : WrapperFunction
    {
        /// <summary>
        /// A subclass that does not override this gets the error wrapper that CreateErrorWrapper
        /// builds for this argument count.
        /// </summary>
        public override IWrapper FList(IEvaluationParameter parameter, List<IWrapper> arguments)
        {
            return CreateErrorWrapper(arguments.Count);
        }

        public override IWrapper F0(IEvaluationParameter parameter)
        {
            // Zero arguments become an empty list, so any FList override must handle Count == 0.
            return FList(parameter, new List<IWrapper>() { });
        }

        public override IWrapper F1(IEvaluationParameter parameter, IWrapper x)
        {
            return FList(parameter, new List<IWrapper>() { x });
        }

        public override IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            return FList(parameter, new List<IWrapper>() { x, y });
        }
        public override IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z)
        {
            return FList(parameter, new List<IWrapper>() { x, y, z });
        }
        /// <summary>
        /// Four or more arguments already arrive as a list and are passed on as given, not rebuilt.
        /// </summary>
        public override IWrapper F4Plus(IEvaluationParameter parameter, List<IWrapper> arguments)
        {
            return FList(parameter, arguments);
        }

        /// <summary>
        /// There is no lower bound on the argument count, and the empty case reaches FList through
        /// F0.
        /// </summary>
        public override int MinimumNumberOfArguments => 0;
    }

    /// <summary>
    /// A Boolean equality operator.
    /// </summary>
    internal class Equal : Relation
    {
        public override int MinimumNumberOfArguments => 2;

        /// <summary>
        /// Only the two-argument form is overridden, and the result is whatever MathEquals reports
        /// for x against y, wrapped as a boolean.
        /// </summary>
        public override IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            return new BoolWrapper(x.MathEquals(y));
        }

        public override string FunctionName => "Equal";
        public override string GetParserName() => "Equal"; 
    }

    /// <summary>
    /// Used after applying myHoldFunction.
    /// Does not simplify.
    /// </summary>
    internal class HeldFunction : ArgumentListFunction
    {
        public WrapperFunction InnerFunction { get; set; }

        /// <summary>
        /// The parameterless constructor passes null here, and both FList and FunctionName read
        /// InnerFunction.
        /// </summary>
        public HeldFunction(WrapperFunction inner)
        {
            InnerFunction = inner;
        }

        public HeldFunction() : this(null) { }

        /// <summary>
        /// The inner function is not evaluated: all arguments are packed into a ListWrapper and
        /// paired with InnerFunction in a FunctionWrapper, so the expression stays unevaluated.
        /// </summary>
        public override IWrapper FList(IEvaluationParameter parameter, List<IWrapper> args)
        {
            return new FunctionWrapper(InnerFunction, new ListWrapper(args));
        }

        public override string FunctionName => "held " + InnerFunction.FunctionName;
        public override string GetParserName() => "Hold";

        /// <summary>
        /// Delegates to the base, which wraps x in a one-element list and routes it to the FList
        /// above.
        /// </summary>
        public override IWrapper F1(IEvaluationParameter parameter, IWrapper xWrapper)
        {
            return base.F1(parameter, xWrapper);
        }
    }

    internal class LimitDomain : WrapperFunction
    {
        public override IWrapper F3(IEvaluationParameter parameter, IWrapper xWrapper,
            IWrapper yWrapper, IWrapper zWrapper)
        {
            // An error in the value being restricted is returned before any other check, so it
            // takes precedence over variable and bound errors.
            if (xWrapper.IsError())
            {
                return xWrapper;
            }

            if (parameter.NVariables == 0)
            {
                return new ErrorWrapper("limitDomain is meaningless without variables");
            }

            if (parameter.NVariables >= 2)
            {
                return new ErrorWrapper("I don't know with respect to which variable to evaluate limitDomain.");
            }

            // With exactly one variable, its current value is the point tested against the bounds.
            var realValue = parameter.GetAnyValue();

            if (realValue.IsError())
            {
                return realValue;
            }

            double realAsDouble = realValue.DoublePayload;


            // Both bounds must be doubles that are not NaN. A pair of complex bounds gets its own
            // message, and any other failure gets the generic one.
            bool validParameters = yWrapper.IsDouble(q => !double.IsNaN(q))
                && zWrapper.IsDouble(q => !double.IsNaN(q));

            if (!validParameters)
            {
                if (yWrapper.IsComplex() && zWrapper.IsComplex())
                {
                    return new ErrorWrapper("One could certainly limit the domain of a function within the complex numbers, but this calculator does not do it.");
                }

                return new ErrorWrapper("Invalid inputs to limitDomain");
            }

            if (double.IsNaN(realAsDouble))
            {
                return new ErrorWrapper("Variable is undefined.");
            }

            double lowerDouble = yWrapper.DoublePayload;
            double upperDouble = zWrapper.DoublePayload;

            // The interval is half-open, with the lower bound included and the upper excluded.
            // With bounds 0 and 1, a variable value of 0 returns x, while 1 returns NaN.
            if (realAsDouble >= lowerDouble && realAsDouble < upperDouble)
            {
                return xWrapper;
            }

            // Outside the interval the result is NaN rather than an error, so the point is treated
            // as undefined.
            return Wrapper.NaN;
        }

        public override string FunctionName => "LimitDomain";
        public override string GetParserName() => "LimitDomain";

        public override int MinimumNumberOfArguments => 3;
    }

}
