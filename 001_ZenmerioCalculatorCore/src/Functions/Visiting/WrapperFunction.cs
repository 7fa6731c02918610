/*
 * Contract for functions evaluated over wrappers. It has fixed-arity entry points F0 to F3 and a
 * list form for any number of arguments. It also exposes per-input continuity, trig use, a minimum
 * argument count, associativity, commutativity, sortable arguments, an identity value and a parser
 * name. The file also holds two Bessel error messages and a list of statistic function kinds.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.SystemKeyboard;
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    /// <summary>
    /// Message text for Bessel function orders that are not computed: non-integer orders, and
    /// negative integer orders.
    /// </summary>
    public static class BesselErrorMessages
    {
        public const string BesselFunctionsOfNonIntegerOrder = "This calculator does not compute Bessel functions of non-integer order.";
        public const string BesselFunctionsOfNegativeIntegerOrder = "Bessel functions of negative integer order are traditionally not defined.";
    }

    public interface IWrapperFunction : IFunction, IDerivative
    {
        /// <summary>
        /// Each F overload takes the evaluation parameter first, followed by zero to three
        /// arguments in order.
        /// </summary>
        IWrapper F0(IEvaluationParameter parameter);
        IWrapper F1(IEvaluationParameter parameter, IWrapper x);
        IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y);
        IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z);
        IWrapper FList(IEvaluationParameter parameter, List<IWrapper> arguments); // Only function that can solve all problems where it's defined, but is necessary for functions to be defined for more than 3 arguments.

        /// <summary>
        /// Answers per argument position, given that position and the total argument count, so one
        /// function can report different continuity for different inputs.
        /// </summary>
        ContinuityType AlwaysContinuous(int inputIndex, int totalInputs);

        bool ContainsTrig();

        bool EqualsWrapperFunction(IWrapperFunction other);
        // Number of inputs allowed. -1 = n.
        int MinimumNumberOfArguments { get; }

        void ApplyWindowModel(IGetWindowModel model);
        IWrapperFunction CloneWrapperFunction();

        bool IsAssociative { get; }
        bool IsCommutative { get; }

        bool CanSortArguments { get; }

        SimplificationModel SimplificationModel { get; }
        string GetParserName();
        IWrapper Identity { get; }
    }

    public enum StatFunctionType
    {
        CDF,
        PDF,
        Mean,
        Median,
        Entropy,
        Skewness,
        StandardDeviation,
        Variance
    }
}
