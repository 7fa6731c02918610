/*
 * Evaluates a wrapper tree bottom-up: each function node's arguments are visited first, then the
 * function is applied. Functions that allow argument sorting and have several arguments are only
 * partially evaluated, with their constant arguments folded into one value and the rest kept
 * symbolic. Other functions are evaluated through FList, and non-function wrappers are returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime.Misc;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class UnevaluatedFunctionEvaluationVisitor : WrapperWrapperVisitor
    {
        private IEvaluationParameter _evaluationParameter;

        public UnevaluatedFunctionEvaluationVisitor(
            IEvaluationParameter parameter)
        {
            _evaluationParameter = parameter;
        }

        /// <summary>
        /// Sorts args in place, which reorders the caller's list, then folds the leading
        /// Constant-family arguments with F2, starting from Identity. TakeWhile stops at the first
        /// non-constant, so only constants the sort puts first are folded. For a sum with identity
        /// 0 sorted as [2, 3, x], the fold gives 5 and the result is the function of [5, x]. A fold
        /// equal to Identity is dropped, so a product over [1, x] returns x alone.
        /// </summary>
        public static IWrapper PartiallyEvaluate(IWrapperFunction innerFunction,
            List<IWrapper> args, IEvaluationParameter evaluationParameter)
        {
            args.Sort((w => w.StandardSortOrder()));
            var argsConsts = args.TakeWhile(x => x.EvaluationFamily() == WrapperSortOrder.Constant)
                .ToList();
            int offset = argsConsts.Count;
            List<IWrapper> argsWhatever = args.GetRange(offset, args.Count - offset)
                .ToList();
            offset = argsConsts.Count;
            switch (offset)
            {
                // With no constants, the sorted arguments are rebuilt into the function without
                // calling F2.
                case 0:
                    return FunctionWrappers.FromFunctionAndArgsEnum(innerFunction,
                        argsWhatever);
            }

            var accumulator = innerFunction.Identity;
            foreach (var arg in argsConsts)
            {
                accumulator = innerFunction.F2(evaluationParameter, accumulator, arg);
            }

            if (!accumulator.MathEquals(innerFunction.Identity, null))
            {
                argsWhatever.Insert(0, accumulator);
            }

            offset = argsWhatever.Count;
            switch (offset)
            {
                case 0:
                    // Every argument was a constant and they folded to Identity, so Identity
                    // itself is the result.
                    return innerFunction.Identity;
                case 1:
                    return argsWhatever[0];
                default:
                    return FunctionWrappers.FromFunctionAndArgsEnum(innerFunction,
                        argsWhatever);
            }
        }

        public override IWrapper Visit(FunctionWrapper wrapper)
        {
            var args = wrapper.GetPayload().Arguments
                .ToList();
            var innerFunction = wrapper.GetPayload().Function;
            List<IWrapper> argsFunctionless = new List<IWrapper>();
            foreach (var x in args)
            {
                var ev = x.Accept(this);
                argsFunctionless.Add(ev);
            }

            if (innerFunction.CanSortArguments && args.Count > 1)
            {
                var newW = PartiallyEvaluate(innerFunction, argsFunctionless,
                    _evaluationParameter);
                return newW;
            }

            return innerFunction.FList(_evaluationParameter, argsFunctionless);
        }
    }
}
