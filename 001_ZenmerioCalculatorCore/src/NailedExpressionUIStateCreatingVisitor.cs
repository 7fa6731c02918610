/*
 * Turns calculator expressions into display states (IExpressionUIState) for rendering, and it
 * works from two kinds of tree. The first visitor walks an ANTLR parse tree. Powers, divisions,
 * square roots and derivative calls become two-dimensional layouts, terminals become text, and
 * every other rule is flattened into a row of its children. The second visitor walks wrapper
 * trees, where each node reports its operator precedence, and a parent compares that precedence to
 * decide on grouping rows or literal parentheses. Each function wrapper first receives the window
 * model; it is then shown as a special layout, an infix operator or plain name-and-arguments text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Antlr4.Runtime.Tree;

using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Each Visit method returns one state for its subtree, and states are built bottom-up because
    /// every override visits its children before combining them.
    /// </summary>
    public class NailedExpressionUIStateCreatingVisitor : Antlr.CalculatorExpressionParserBaseVisitor<IExpressionUIState>
    {
        #region **CONSTRUCTORS**

        public NailedExpressionUIStateCreatingVisitor() : base() { }

        #endregion

        #region **PUBLIC METHODS**

        public override IExpressionUIState VisitTerminal(ITerminalNode node)
        {
            // The text comes from the symbol's human-readable display string, so every token,
            // including operators and brackets, becomes a constant text state.
            return TextExpressionUIStates.Constant(node.AntlrSymbol().DisplayStringForHumans);
        }

        public override IExpressionUIState VisitPowRaise(Antlr.CalculatorExpressionParser.PowRaiseContext context)
        {
            var powExpr = context.powExpr();
            // In a power rule the powExpr child is the base and the negationExpr child is the
            // exponent; both are visited recursively before Power lays them out.
            var base_ = powExpr.Accept(this);

            var negationExpr = context.negationExpr();
            var exponent = negationExpr.Accept(this);
            return NailableExpressionUIStates.Power(base_, exponent);
        }

        public override IExpressionUIState VisitDivision(Antlr.CalculatorExpressionParser.DivisionContext context)
        {
            var multDiv = context.multDivExpr();
            // The multDivExpr child becomes the numerator and the negationExpr child the
            // denominator, each visited recursively before Fraction stacks them.
            var numerator = multDiv.Accept(this);

            var negation = context.negationExpr();
            var denominator = negation.Accept(this);
            return NailableExpressionUIStates.Fraction(numerator, denominator);
        }

        private IExpressionUIState Row(IRuleNode node)
        {
            // Visits every child in order, tokens included, and hands the array to RowIfNeeded; a
            // node with no children gives an empty array.
            int childCount = node.ChildCount;
            var list = new List<IExpressionUIState>();
            for (int i = 0; i < childCount; i++)
            {
                IParseTree child = node.GetChild(i);
                var state = child.Accept(this);
                list.Add(state);
            }

            return ExpressionUIStates.RowIfNeeded(list.ToArray());

        }

        public override IExpressionUIState VisitAddition(Antlr.CalculatorExpressionParser.AdditionContext context)
        {
            // Addition needs no special layout, so its operands and operator tokens appear side by
            // side as visited.
            return Row(context);
        }

        public override IExpressionUIState VisitChildren(IRuleNode node)
        {
            // Every rule without its own override ends up here, including parentheses and function
            // calls that fall through to the base visitor, because ANTLR's generated base methods
            // call VisitChildren.
            return Row(node);
        }

        public override IExpressionUIState VisitParens(Antlr.CalculatorExpressionParser.ParensContext context)
        {
            return base.VisitParens(context);
        }

        /// <summary>
        /// Primarily visits "function calls" like
        /// Product(x, (x, 0, 1)) or d(x^3)/dx
        /// </summary>
        public override IExpressionUIState VisitFunctionCall(Antlr.CalculatorExpressionParser.FunctionCallContext context)
        {
            // The FUNC token's display type picks the layout; types other than Derivative and Root
            // fall through to the base visitor and so become a plain row.
            var funcSymbol = context.FUNC().AntlrSymbol();
            var type = funcSymbol.GetFunctionDisplayType();
            switch (type)
            {
                case AntlrFunctionTokenDisplayType.Derivative:
                    {
                        string funcString = funcSymbol.DisplayStringForHumans;

                        // Child 0 is the FUNC token, so child 1 is the first node after it and is
                        // used as the function's argument.
                        var f = context.GetChild(1).Accept(this);
                        // The text before the first slash becomes the top of the quotient, and the
                        // text after that slash up to the first "(" becomes its bottom; Substring
                        // skips the top's length plus one for the slash. A display string "d/dx("
                        // would give "d" over "dx".
                        string inVariable = funcString.SubstringToFirstOccurrence("/");
                        string outVariable = funcString.Substring(inVariable.Length + 1).SubstringToFirstOccurrence("(");
                        var quotient = NailableExpressionUIStates.Fraction(TextExpressionUIStates.Constant(inVariable), TextExpressionUIStates.Constant(outVariable));

                        // The quotient is followed by the argument in literal parentheses, so the
                        // result reads as the quotient applied to (f).
                        return ExpressionUIStates.Row(
                            quotient,
                            TextExpressionUIStates.Constant("("),
                            f,
                            TextExpressionUIStates.Constant(")")
                        );
                    }

                case AntlrFunctionTokenDisplayType.Root:
                    {
                        // Root is shown as a square root of child 1 only; any later children are
                        // not displayed.
                        var arg = context.GetChild(1).Accept(this);
                        return NailableExpressionUIStates.SquareRoot(arg);
                    }
            }

            return base.VisitFunctionCall(context);
        }

        #endregion
    }

    /// <summary>
    /// Visitor for wrapper trees; it implements IGetWindowModel itself so that factories such as
    /// the matrix factory can be given this visitor and still reach the window model.
    /// </summary>
    internal class NailedExpressionUIStateCreatingWrapperVisitor : Expressions.TreeTokens.DefaultWrapperVisitor<IExpressionUIState>, IGetWindowModel
    {
        /// <summary>
        /// Window model used for display strings and applied to each function before it is
        /// rendered; the parameterless constructor leaves it unset.
        /// </summary>
        private IGetWindowModel _window;

        #region **CONSTRUCTORS**

        public NailedExpressionUIStateCreatingWrapperVisitor(IGetWindowModel window)
        {
            _window = window;
        }

        public NailedExpressionUIStateCreatingWrapperVisitor()
        {

        }

        #endregion

        #region **PUBLIC METHODS**

        public override IExpressionUIState DefaultVisit(Expressions.TreeTokens.IWrapper wrapper)
        {
            // Any wrapper without a specific Visit overload must implement
            // IWindowModelDisplayString, or this cast throws InvalidCastException; its text can
            // depend on the window model.
            string str = ((IWindowModelDisplayString)wrapper).GetDisplayString(_window);
            return TextExpressionUIStates.Constant(str);
        }

        public override IExpressionUIState Visit(Expressions.TreeTokens.FractionWrapper wrapper)
        {
            var numerator = wrapper.GetNumerator();
            var denominator = wrapper.GetDenominator();

            return VisitQuotient(numerator, denominator);
        }

        private IExpressionUIState RowFromVisit(Expressions.TreeTokens.IWrapper wrapper, OperatorPrecedence wrapIfLessThanMe)
        {
            var statesVisited = wrapper.Accept(this);
            return ExpressionUIStates.RowIfNeeded(((IGetOperatorPrecedence)wrapper).GetOperatorPrecedence() < wrapIfLessThanMe, statesVisited);
        }

        public override IExpressionUIState Visit(Expressions.TreeTokens.ListWrapper wrapper)
        {
            // A list that the matrix factory recognizes is shown as a matrix; a null result means
            // it is not one, and the list layouts below apply.
            var asMatrix = Expressions.ExpressionUIStateWrapperFactories.Matrix.FromWrapper(wrapper, this);
            if (asMatrix != null)
            {
                return asMatrix;
            }

            var list = new List<IExpressionUIState>();

            var visitableArguments = wrapper.Children;
            // A list whose first child is a matrix is laid out as its children side by side,
            // without braces or commas.
            if (visitableArguments.Count() > 0 && visitableArguments.First().GetWrapperType() == Expressions.TreeTokens.WrapperTypes.Matrix)
            {
                foreach (var arg in wrapper)
                {
                    var stateVisited = arg.Accept(this);
                    list.Add(stateVisited);
                }
            }
            else
            {
                // Otherwise the list is written as {a,b,c}; an empty list gives just "{" and "}".
                list.Add(TextExpressionUIStates.Constant("{"));
                bool first = true;
                foreach (var arg in wrapper)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        list.Add(TextExpressionUIStates.Constant(","));
                    }

                    var stateVisited = arg.Accept(this);
                    list.Add(stateVisited);
                }
                list.Add(TextExpressionUIStates.Constant("}"));
            }

            return Row(list);
        }

        public IExpressionUIState VisitQuotient(Expressions.TreeTokens.IWrapper numerator, Expressions.TreeTokens.IWrapper denominator)
        {
            var numeratorState = RowFromVisit(numerator, OperatorPrecedence.None);
            var denominatorState = RowFromVisit(denominator, OperatorPrecedence.None);
            var fraction = NailableExpressionUIStates.Fraction(numeratorState, denominatorState);
            return ExpressionUIStates.RowIfNeeded(fraction);
        }

        public IExpressionUIState VisitPowRaise(Expressions.TreeTokens.IWrapper baseWrapper, Expressions.TreeTokens.IWrapper exponent)
        {
            // Only the base is checked against Power; the exponent sits apart in superscript and
            // uses None.
            var baseState = RowFromVisit(baseWrapper, OperatorPrecedence.Power);
            var exponentState = RowFromVisit(exponent, OperatorPrecedence.None);
            return NailableExpressionUIStates.Power(baseState, exponentState);
        }

        private IExpressionUIState VisitOperator(string operatorString, params Expressions.TreeTokens.IWrapper[] arguments)
        {
            var list = GetStatesList(operatorString, arguments);
            return Row(list);
        }

        public override IExpressionUIState Visit(Expressions.TreeTokens.VariableWrapper wrapper)
        {
            return TextExpressionUIStates.Constant(wrapper.GetName());
        }

        private List<IExpressionUIState> GetStatesList(string operatorString, params Expressions.TreeTokens.IWrapper[] arguments)
        {
            // The operator text goes between arguments and never before the first, so three
            // arguments give a op b op c.
            var list = new List<IExpressionUIState>();
            bool first = true;
            foreach (var arg in arguments)
            {
                if (!first)
                {
                    list.Add(TextExpressionUIStates.Constant(operatorString));
                }

                var stateVisited = arg.Accept(this);
                var argPrecedence = ((IGetOperatorPrecedence)arg).GetOperatorPrecedence();
                // The threshold depends on the operator and on whether this is the first operand,
                // so left and right operands of one operator can need different grouping. An
                // argument whose precedence is below the threshold is enclosed in literal "(" and
                // ")" around its visited state.
                var infixArgument = OperatorPrecedences.InfixArgument(operatorString, first);
                bool wrapInParens = argPrecedence < infixArgument;
                if (wrapInParens)
                {
                    list.Add(TextExpressionUIStates.Constant("("));
                }
                list.Add(stateVisited);
                if (wrapInParens)
                {
                    list.Add(TextExpressionUIStates.Constant(")"));
                }

                first = false;
            }

            return list;
        }

        private void VisitAddition(params Expressions.TreeTokens.IWrapper[] arguments)
        {
            VisitOperator("+", arguments);
        }

        private void VisitTimes(params Expressions.TreeTokens.IWrapper[] arguments)
        {
            VisitOperator("*", arguments);
        }

        private void VisitSubtraction(params Expressions.TreeTokens.IWrapper[] arguments)
        {
            int count = arguments.Count();
            if (count == 1)
            {
            }
            else if (count == 2)
            {
                VisitOperator("-", arguments);
            }
            else
            {
                throw new BreakingException();
            }
        }

        private static List<IExpressionUIState> WrapInParens(IExpressionUIState wrapMe)
        {
            return new List<IExpressionUIState>()
            {
                TextExpressionUIStates.Constant("("),
                wrapMe,
                TextExpressionUIStates.Constant(")")
            };
        }

        private IExpressionUIState Row(List<IExpressionUIState> states)
        {
            return ExpressionUIStates.RowIfNeeded(states.ToArray());
        }

        private IExpressionUIState VisitInfix(string operatorName, Expressions.TreeTokens.FunctionWrapper wrapper)
        {
            // The operands are the function's payload arguments in order, joined by the operator
            // name.
            var arguments = wrapper.GetPayloadArguments();
            return VisitOperator(operatorName, arguments.ToArray());
        }

        private IExpressionUIState VisitSqrt(Expressions.TreeTokens.IWrapper arg)
        {
            var argVisited = arg.Accept(this);
            var sqrt = NailableExpressionUIStates.SquareRoot(argVisited);
            return ExpressionUIStates.RowIfNeeded(sqrt);
        }

        private IExpressionUIState VisitNegation(Expressions.TreeTokens.IWrapper arg)
        {
            var argVisited = arg.Accept(this);
            // The operand is parenthesized when its precedence is below the threshold for a
            // multiplication's left operand, so looser-binding operands stay bracketed after the
            // minus sign; the result is the row "-", operand.
            var argPrecedence = ((IGetOperatorPrecedence)arg).GetOperatorPrecedence();
            if (argPrecedence < OperatorPrecedences.InfixArgument("*", true))
            {
                argVisited = Row(WrapInParens(argVisited));
            }

            var startingSymbol = TextExpressionUIStates.Constant("-");

            return ExpressionUIStates.Row(startingSymbol, argVisited);
        }

        private IExpressionUIState SpecialCaseFunction(Expressions.TreeTokens.FunctionWrapper wrapper)
        {
            var func = wrapper.GetPayloadFunction();
            var arguments = wrapper.GetPayloadArguments();

            // Each special layout needs both the function type and the exact argument count, and
            // the first match wins. For example, a Power with three arguments gets no superscript
            // layout. A null return tells Visit to use the general formats.
            if (func is Functions.Visiting.Power && arguments.Count == 2)
            {
                return VisitPowRaise(arguments[0], arguments[1]);
            }
            else if (func is Functions.Visiting.Sqrt && arguments.Count == 1)
            {
                return VisitSqrt(arguments[0]);
            }
            else if (func is Functions.Visiting.Divide && arguments.Count == 2)
            {
                return VisitQuotient(arguments[0], arguments[1]);
            }
            else if (func is Functions.Visiting.Negation && arguments.Count == 1)
            {
                return VisitNegation(arguments[0]);
            }

            return null;
        }

        public override IExpressionUIState Visit(Expressions.TreeTokens.FunctionWrapper wrapper)
        {
            var thisFunc = wrapper.GetPayloadFunction();
            // The window model is applied to the function before anything is read from it for
            // display.
            thisFunc.ApplyWindowModel(_window);
            IExpressionUIState states = SpecialCaseFunction(wrapper);
            // A non-null special layout is returned as it is; the empty branch only skips the
            // other formats.
            if (states != null)
            {

            }
            else if (thisFunc is IInfixOperatorFormat operatorFormat)
            {
                string operatorName = operatorFormat.GetOperatorName();
                states = VisitInfix(operatorName, wrapper);
            }
            else
            {
                string parserName = thisFunc.GetParserName();
                // A parser name that starts with "Matrix" is displayed without that prefix.
                string displayName = parserName.RemovePrefix("Matrix");

                var payloadArgs = wrapper.GetPayloadArguments().ToArray();
                // Parentheses are written when there are arguments, or when the parser name is one
                // that expects them even with none. Arguments are joined by ", " and can get their
                // own parentheses under the same precedence rule as infix operands.
                if (payloadArgs.IsNonempty() || Expressions.TreeTokens.FunctionToken.ExpectsParens(parserName))
                {
                    var statesList = GetStatesList(", ", payloadArgs);
                    statesList.Insert(0, TextExpressionUIStates.Constant(displayName.StringWithSuffix("(")));
                    statesList.Add(TextExpressionUIStates.Constant(")"));
                    states = ExpressionUIStates.Row(statesList.ToArray());
                }
                else
                {
                    // A function with no arguments that does not expect parentheses is shown by
                    // its bare name.
                    states = ExpressionUIStates.Row(TextExpressionUIStates.Constant(displayName));
                }
            }

            return states;
        }

        #endregion

        #region IGetWindowModel Members

        public CalculatorWindowModel GetWindowModel()
        {
            // Delegates to the stored window, so it depends on the constructor that takes one.
            return _window.GetWindowModel();
        }

        #endregion
    }
}
