/*
 * Supplies values for exactly two lowercase variable names, x and y; any other name yields an
 * error wrapper that names it. Instances are pooled on a static stack. Setup passes each
 * coordinate's current wrapper to DoubleWrapper.CreateOrUpdate, together with the new number.
 */
using System.Collections.Generic;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public class XYEvaluationParameter : EvaluationParameter
    {
        static readonly Stack<XYEvaluationParameter> _Pool = new Stack<XYEvaluationParameter>();

        /// <summary>
        /// Performs no Setup, so X and Y keep whatever the instance last held, or null on a new
        /// object.
        /// </summary>
        public static XYEvaluationParameter GetOrCreate()
        {
            return StackAdditions.GetOrCreate(_Pool);
        }

        public IWrapper X { get; set; }

        public IWrapper Y { get; set; }

        /// <summary>
        /// Stores whatever CreateOrUpdate returns for each coordinate.
        /// </summary>
        public void Setup(double x, double y)
        {
            X = DoubleWrapper.CreateOrUpdate(x, X);
            Y = DoubleWrapper.CreateOrUpdate(y, Y);
        }

        public XYEvaluationParameter()
        {
        }

        public static XYEvaluationParameter GetOrCreate(double x, double y)
        {
            var result = StackAdditions.GetOrCreate(_Pool);
            result.Setup(x, y);
            return result;
        }

        public override void Dispose()
        {
            StackAdditions.Dispose(_Pool, this);
        }

        /// <summary>
        /// Case-sensitive: "X" gives an ErrorWrapper reading "Unknown variable X".
        /// </summary>
        public override IWrapper GetValue(string variableName)
        {
            switch (variableName)
            {
                case "x":
                    return X;
                case "y":
                    return Y;
                default:
                    return new ErrorWrapper("Unknown variable " + variableName);
            }
        }

        public override int NVariables
        {
            get => 2;
        }

        /// <summary>
        /// Always X, even when only y appears in the expression.
        /// </summary>
        public override IWrapper GetAnyValue()
        {
            return X;
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return true;
        }

    }
}
