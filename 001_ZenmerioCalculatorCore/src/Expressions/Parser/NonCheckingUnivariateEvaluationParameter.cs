/*
 * Beyond the summary: Setup(double) and Setup(Complex) reuse the current wrapper by overwriting
 * its payload when it already has the matching type, and replace it otherwise. A wrapper that
 * GetValue handed out earlier can therefore change value when Setup runs again. Pooled instances
 * always come back through Setup(double), defaulting to 0.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    /// <summary>
    /// Supplies its value for any variable name, without checking the name.
    /// This one is mutable and pooled, so a single instance can be reused for many evaluations.
    /// </summary>
    public class NonCheckingUnivariateEvaluationParameter : EvaluationParameter
    {
        static readonly Stack<NonCheckingUnivariateEvaluationParameter> _Pool =
            new Stack<NonCheckingUnivariateEvaluationParameter>();

        public IWrapper Value { get; set; }

        /// <summary>
        /// Replaces the value outright, with no reuse.
        /// </summary>
        void Setup(IWrapper value)
        {
            Value = value;
        }

        /// <summary>
        /// If Value already holds a DoubleWrapper with 1 in it, Setup(2.5) changes that same object
        /// to 2.5. If Value is null or another wrapper type, a new DoubleWrapper holding 2.5
        /// replaces it.
        /// </summary>
        public void Setup(double value)
        {
            var doubleWrapper = Value as DoubleWrapper;
            if (doubleWrapper == null)
            {
                doubleWrapper = Wrappers.Double(value);
                Value = doubleWrapper;
            }
            else
            {
                doubleWrapper.SetPayload(value);
            }
        }

        /// <summary>
        /// Same reuse rule for complex values: an existing ComplexWrapper has its payload
        /// overwritten, and anything else is replaced by a new one.
        /// </summary>
        public void Setup(Complex value)
        {
            var doubleWrapper = Value as ComplexWrapper;
            if (doubleWrapper == null)
            {
                doubleWrapper = new ComplexWrapper(value);
                Value = doubleWrapper;
            }
            else
            {
                doubleWrapper.SetPayload(value);
            }
        }

        public NonCheckingUnivariateEvaluationParameter(IWrapper value)
            : this()
        {
            Setup(value);
        }

        /// <summary>
        /// Replaces the set made by the base constructor with the caller's set, by reference.
        /// </summary>
        public NonCheckingUnivariateEvaluationParameter(IWrapper value, HashSet<UserExpression> visitedEquations)
            : this(value)
        {
            VisitedExpressions = visitedEquations;
        }

        public NonCheckingUnivariateEvaluationParameter()
        {
        }

        /// <summary>
        /// The name is ignored; every variable resolves to the same value.
        /// </summary>
        public override IWrapper GetValue(string variableName)
        {
            return Value;
        }

        public override void Dispose()
        {
            StackAdditions.Dispose(_Pool, this);
        }

        /// <summary>
        /// Without an argument, the reused or new instance is set to 0.
        /// </summary>
        public static NonCheckingUnivariateEvaluationParameter GetOrCreate(double value = 0)
        {
            var result = StackAdditions.GetOrCreate(_Pool);
            result.Setup(value);
            return result;
        }

        public override int NVariables
        {
            get => 1;
        }

        public override IWrapper GetAnyValue()
        {
            return Value;
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return true;
        }
    }
}
