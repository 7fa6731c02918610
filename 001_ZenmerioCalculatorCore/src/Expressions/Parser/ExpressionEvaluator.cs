/*
 * Evaluates calculator token expressions by parsing them with an ANTLR parser and turning the
 * parse tree into a function of an evaluation parameter. ParseTokenExpression runs a fixed
 * pipeline: string handling, one-sided relation handling, a lex-failure check, then parsing. It
 * reports success or failure as a ParseOutcome. The two function builders wrap that outcome and
 * yield NaN or a parse-error wrapper when parsing fails. The variable-free evaluators invoke the
 * built function once, with a parameter from GetOrCreate that is disposed afterwards.
 */
using System;
using Antlr;
using Antlr4.Runtime;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class ExpressionEvaluator
    {
        public static double EvaluateVariableFreeExpression(
            TokenExpression expression, EvaluationContext context)
        {
            double value;
            // The function must be invoked inside this using block, because the parameter is
            // disposed as soon as the block ends.
            using (var parameter = VariableFreeEvaluationParameter.GetOrCreate())
            {
                // Each call parses and builds the function again with default handlings, so the
                // result is not cached between calls.
                value = ExpressionEvaluator
                    .EvaluateFunctionExpression(expression, context)
                    .Invoke(parameter);
            }
            return value;
        }

        public static double EvaluateVariableFreeExpressionDouble(
            TokenExpression expression, bool catchExceptions, EvaluationContext context)
        {
            try
            {
                return ExpressionEvaluator.EvaluateVariableFreeExpression(expression, context);
            }
            catch (Exception)
            {
                // With catchExceptions true, any failure during parsing or evaluation becomes NaN.
                // Otherwise the bare throw rethrows it with its original stack trace.
                if (catchExceptions)
                    return Double.NaN;
                throw;
            }
        }
        
        /// <summary>
        /// Null arguments fall back to the Zero relation handling, TryLex string handling and
        /// Ignore lex-failure handling. The string step runs first, and whatever text it could not
        /// account for is carried into a successful outcome.
        /// </summary>
        public static ParseOutcome ParseTokenExpression(
            TokenExpression rawExpression,
            ExpressionStringHandling handling = null,
            StringLexFailureHandling lexFailureHandling = null,
            OneSidedRelationHandling relationHandling = null)
        {
            relationHandling = relationHandling ?? OneSidedRelationHandlings.Zero;
            handling = handling ?? ExpressionStringHandlings.TryLex;
            
            lexFailureHandling = lexFailureHandling ?? StringLexFailureHandlings.Ignore;
            string unaccountedForString;
            var rawExpressionHandled =
                handling.HandleStrings(rawExpression, out unaccountedForString);

            var handledExpression = relationHandling.HandleOneSidedRelations(rawExpressionHandled);
            // A non-null result here is already a failure outcome, so parsing is skipped and that
            // outcome is returned as is.
            var failureOutcome = lexFailureHandling.CheckForStringLexFailure(handledExpression);
            if (failureOutcome == null)
            {
                var antlrParser = new CalculatorExpressionParser(
                    new CommonTokenStream(new TokenSourceImplementation(handledExpression)));
                
                // This replaces ANTLR's default console listener with one that throws on a syntax
                // error, which turns the parse into a single try/catch decision.
                antlrParser.RemoveErrorListeners();
                antlrParser.AddErrorListener(new CalculatorParserErrorListener());
                
                try
                {
                    // mainExpr is the start rule, so the whole token stream must form one main
                    // expression.
                    failureOutcome = ParseOutcomes.Succeeded(antlrParser.mainExpr(), unaccountedForString);
                }
                catch (CalculatorParserException)
                {
                    // The listener throws on the first syntax error; callers handle a failed outcome.
                    failureOutcome = ParseOutcomes.Failed;
                }
            }

            return failureOutcome;
            
        }
        
        
        /// <summary>
        /// On a failed parse this returns a function that yields NaN for every parameter, so
        /// callers can invoke the result without checking the outcome.
        /// </summary>
        public static Func<IEvaluationParameter, double> EvaluateFunctionExpression(
            TokenExpression expression, EvaluationContext evalContext)
        {
            Func<IEvaluationParameter, double> answer = null;
            
            var parseOutcome = ExpressionEvaluator.ParseTokenExpression(expression);
            if (parseOutcome.ParseSucceeded)
            {
                var context = parseOutcome.MainExprContext;
                var answerFunc = context.ToEvaluationFunction(evalContext);
                
                // The generic evaluator produces wrappers; only their DoublePayload is passed
                // through to the caller.
                answer = parameter => answerFunc(parameter).DoublePayload;
            }
            else
            {
                answer = parameter => Double.NaN;
            }
            
            return answer;
        }
        
        /// <summary>
        /// Unlike EvaluateFunctionExpression, this passes the caller's string handling and the
        /// context's lex handling into the parse. A failure yields a function that always returns
        /// ErrorWrappers.ParseError.
        /// </summary>
        public static Func<IEvaluationParameter, IWrapper>
            EvaluateFunctionExpressionGeneric(
                TokenExpression expression, EvaluationContext evalContext, ExpressionStringHandling stringHandling)
        {
            var lexFailureHandling = evalContext.LexHandling;
            Func<IEvaluationParameter, IWrapper> answer;
            
            var parseOutcome = ExpressionEvaluator.ParseTokenExpression(
                expression, stringHandling, lexFailureHandling);
            if (parseOutcome.ParseFailed())
            {
                answer = parm => ErrorWrappers.ParseError;
            }
            else
            {
                var context = parseOutcome.MainExprContext;
                answer = context.ToEvaluationFunction(evalContext);
            }
            
            // For a single-token expression, when the context asks for a fresh object, each result
            // is cloned with OutputForm and AttributeDisplayString cleared. The caller then
            // receives a wrapper other than the one the function produced.
            if (evalContext.RequireThatOutputBeFreshObject
                && expression.Count == 1)
            {
                answer = answer.Compose(wrapper =>
                {
                    var newWrapper = wrapper.CloneIWrapper();
                    newWrapper.OutputForm = null;
                    newWrapper.AttributeDisplayString = null;
                
                    return newWrapper;
                });
            }
            
            return answer;
        }
        
        internal static IWrapper EvaluateGeneric(
            TokenExpression expression, EvaluationContext context)
        {
            IWrapper value = null;
            using (var parameter = VariableFreeEvaluationParameter.GetOrCreate())
            {
                // Strings get no special handling here (ExpressionStringHandlings.None), unlike
                // the TryLex default in the double path.
                value = ExpressionEvaluator
                    .EvaluateFunctionExpressionGeneric(expression, context,
                        ExpressionStringHandlings.None)
                    .Invoke(parameter);
            }
            return value;
        }
    }
}
