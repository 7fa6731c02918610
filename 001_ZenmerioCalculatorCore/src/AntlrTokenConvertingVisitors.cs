/*
 * Provides helpers and visitors used between the ANTLR parse tree and the calculator's token and
 * wrapper trees. Extension methods walk and print parse trees and read wrappers off terminal
 * tokens. A parse-tree visitor decides whether two subtrees can stand next to each other without
 * explicit parentheses. String-handling strategies rewrite token expressions that contain string
 * tokens. Wrapper visitors rebuild function calls, either through an abelian model or by dropping
 * identity arguments. Small classes convert user expressions to and from string attributes and
 * choose a UI state for a token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Antlr4.Runtime.Misc;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using CalcExprP = Zenmerio.Calculator.Core.Expressions.Parser;
using CalcExprTT = Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Parser = Antlr.CalculatorExpressionParser;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using CalcFuncV = Zenmerio.Calculator.Core.Functions.Visiting;
using CEXPPparse = Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core
{
public static class IParseTreeAdditions
{
    /// <summary>
    /// Children are yielded lazily, one per index from 0 to ChildCount - 1, so each enumeration
    /// reads the tree's current children again.
    /// </summary>
    public static IEnumerable<IParseTree> GetChildren(this IParseTree tree)
    {
        for (int i = 0; i < tree.ChildCount; i++)
        {
            yield return tree.GetChild(i);
        }
        yield break;
    }

    public static string ParserRuleTree(this IParseTree input, string prefix = "")
    {
        // Each node is labelled with DebugName(true), and GetChildren supplies the recursion, so
        // the printed shape follows ChildCount and GetChild exactly.
        return input.ToStringTreeGeneric<IParseTree, IParseTree>(x => x.DebugName(true), GetChildren);
    }
}

    /// <summary>
    /// Determine whether two trees are "adjacent" either without parens 
    /// (e.g. variable followed by number, or other variable) or with implied
    /// parens, as with matrices and (starting out at least) factorial.
    /// </summary>
    class HangsTogetherWithoutParensVisitor : CalcExprP.FunctionDependentParserVisitor<bool>
    {
        /// <summary>
        /// Any binary operator yields false whatever its operands returned, so an operator
        /// expression never counts as hanging together with a neighbour.
        /// </summary>
        protected override Func<bool, bool, bool> BinOp(Func<IWrapperFunction> f)
        {
            return (b1, b2) => false;
        }

        /// <summary>
        /// A function call counts as adjacent whatever its arguments returned, because the call's
        /// own brackets act as the implied parentheses.
        /// </summary>
        protected override bool HandleFunctionCall(string functionName, IEnumerable<bool> userParams)
        {
            return true;
        }

        /// <summary>
        /// List contents behave like function calls here: they are always adjacent, and the
        /// per-element results are ignored.
        /// </summary>
        protected override bool HandleListContent(IEnumerable<bool> userParams)
        {
            return true;
        }

        #region Default summing in cases where not handled in override
        /// <summary>
        /// Negation is the one non-binary case that returns false. Atoms, terminals and
        /// parenthesised groups below all return true.
        /// </summary>
        public override bool VisitNegation(Parser.NegationContext context)
        {
            return false;
        }

        public override bool VisitAtom(Parser.AtomContext context)
        {
            return true;
        }        
        
        public override bool VisitTerminal(ITerminalNode node)
        {
            return true;
        }        
        
        public override bool VisitParens(Parser.ParensContext context)
        {
            return true;
        }

        #endregion Default summing in cases where not handled in override

    }

}




namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Really just shorthand for frequently used transformations of ITerminalNode (which we need
    /// to cast)
    /// </summary>
    internal static class ITerminalNodeAdditions
    {
        public static Expressions.Parser.AntlrToken AntlrSymbol(this ITerminalNode node)
        {
            // The result is null both when the node is null and when its symbol is not an
            // AntlrToken, because of the `as` cast.
            return node?.Symbol as Expressions.Parser.AntlrToken;
        }

        public static Expressions.TreeTokens.IWrapper GetIWrapper(this ITerminalNode node)
        {
            // This relies on AntlrSymbol, so it only gives a wrapper when the terminal's symbol
            // really is an AntlrToken.
            return node.AntlrSymbol().GetWrapper();
        }
    }

    /// <summary>
    /// What to do in case we get a null string put into the expression.
    /// </summary>
    public abstract class NullVisitingStrategy<TOutput>
    {
        public abstract TOutput VisitNull();
    }

    internal abstract class ExpressionStringHandling
    {
        /// <summary>
        /// Returns the rewritten expression and, through the out parameter, a message meant for
        /// display.
        /// </summary>
        public abstract TokenExpression HandleStrings(TokenExpression expression, out string infoForHumans);
    }

    internal static class ExpressionStringHandlingAdditions
    {
        public static void UpdateInPlace(this ExpressionStringHandling strat, TokenExpression expression)
        {
            // Nothing is done unless at least one token is a string, so an expression without
            // strings is never handed to the strategy.
            if (expression.Any(token => token.IsString()))
            {
                TokenExpression result = strat.HandleStrings(expression);
                // The result is copied into the original only when it contains no error token. A
                // failed conversion leaves the caller's expression exactly as it was.
                if (!result.Any(token => token.IsError()))
                {
                    expression.BecomeClone(result);
                }
            }
        }

        public static TokenExpression HandleStrings(this ExpressionStringHandling handling, TokenExpression expression)
        {
            string dummy;
            // Convenience overload that throws away the human-readable message.
            return handling.HandleStrings(expression, out dummy);
        }
    }

    internal static class ExpressionStringHandlings
    {
        public static ExpressionStringHandling TryLex { get; } = new StringStrategies.TryLex();
        public static ExpressionStringHandling ParseError { get; } = new StringStrategies.ParseError();
        public static ExpressionStringHandling None { get; } = new StringStrategies.None();
        /// <summary>
        /// Static property initializers run in textual order, so TryLex and ParseError already hold
        /// their instances when this chain is built. The chain tries lexing first and then falls
        /// back to the parse-error strategy. Moving this property above them would pass nulls into
        /// the chain.
        /// </summary>
        public static ExpressionStringHandling TryLexThenParseError { get;}
            = new StringStrategies.ChainedExpressionStringHandling(TryLex, ParseError);
    }

    /// <summary>
    /// Both overloads do nothing, so a subclass overrides only the token kinds it cares about.
    /// </summary>
    internal class AntlrTokenVisitor
    {
        public virtual void Visit(CalcExprP.AntlrCalculatorToken token) { }
        public virtual void Visit(CalcExprP.AntlrNumberToken token) { }
    }

    internal class UserExpressionAttributeConverter
        : AttributeConverter<UserExpression>
    {
        /// <summary>
        /// Visit fills this instance in place and returns it. It must be set, through Setup or
        /// directly, before Visit is called.
        /// </summary>
        public UserExpression ConvertingExpression { get; set; }

        public override void Setup(Func<UserExpression> makeTarget, bool force)
        {
            // Without force, an existing target is kept, so repeated Setup calls reuse one
            // instance instead of replacing it.
            if (force || ConvertingExpression == null)
            {
                ConvertingExpression = makeTarget();
            }
        }

        public StringAttribute ToStringAttribute(UserExpression e)
        {
            var expression = e.Expression;
            return Json.ExpressionAttributeConverters.TokenExpression.ToStringAttribute(expression);
        }

        public override UserExpression Visit(StringAttribute attribute)
        {
            var fromAttribute = Json.ExpressionAttributeConverters.TokenExpression.FromAttribute(attribute);
            // The same ConvertingExpression object is returned on every call. Each Visit therefore
            // overwrites the expression a previous call returned.
            var answer = ConvertingExpression;
            answer.Expression.BecomeClone(fromAttribute, true, true);
            return answer;
        }

        public override GenericAttribute ToAttribute(UserExpression t)
        {
            // User expressions are always serialized as string attributes, so this pairs with
            // Visit(StringAttribute) for the round trip.
            return ToStringAttribute(t);
        }
    }

    /// <summary>
    /// Turn f(f(x,y),z) into f(x,y,z) to make it easier to repeat arguments.
    /// </summary>
    internal class FunctionFlatteningVisitor : CalcExprTT.WrapperWrapperVisitor
    {
        /// <summary>
        /// Example: for f(f(x,y),z), the argument f(x,y) has the same name, so its arguments are
        /// spliced in recursively to give [x,y], and then z is visited, giving [x,y,z]. Arguments
        /// that are calls to other functions are visited with this visitor instead of being
        /// spliced.
        /// </summary>
        List<CalcExprTT.IWrapper> CombineArgs(CalcExprTT.FunctionWrapper wrapper)
        {
            var function = wrapper.GetPayloadFunction();
            var args = wrapper.GetPayloadArguments();
            string name = function.FunctionName;

            var answer = new List<CalcExprTT.IWrapper>();
            foreach (var item in args)
            {
                if (item is CalcExprTT.FunctionWrapper fw && fw.GetPayloadFunction().FunctionName == name)
                {
                    var newStuff = CombineArgs(fw);
                    answer.AddRange(newStuff);
                }
                else
                {
                    var newStuff = item.Accept(this);
                    answer.Add(newStuff);
                }
            }
            return answer;
        }

        public override CalcExprTT.IWrapper Visit(CalcExprTT.FunctionWrapper wrapper)
        {
            // The wrapper is passed with 0 to the abelian model. When a model comes back, the call
            // is rebuilt from it. Otherwise the original wrapper is returned as is, without
            // visiting its arguments.
            var math = Functions.AbelianFunctionModels.FromFunctionWrapper(wrapper, 0);
            if (math != null)
            {
                return Functions.FunctionBuilders.FromAbelianModel(math);
            }
            return wrapper;
        }
    }

    /// <summary>
    /// Remove identity terms for associative functions, e.g. f(x,1,y,1)=f(x,y)
    /// </summary>
    internal class IdentityRemovingVisitor : CalcExprTT.WrapperWrapperVisitor
    {
        public override CalcExprTT.IWrapper Visit(CalcExprTT.FunctionWrapper wrapper)
        {
            var function = wrapper.GetPayloadFunction();
            var args = wrapper.GetPayloadArguments();

            // Rewriting only happens for associative functions that have at least one argument
            // equal to their identity. Example: f(x,1,y,1) with identity 1 becomes f(x,y).
            if (function.IsAssociative && args.Any(a => a.MathEquals(function.Identity, null)))
            {
                // Every identity argument is removed, so a call made only of identities ends up
                // with no arguments. The rebuilt call is returned without visiting the remaining
                // arguments.
                var newArgs = args.Where(a => !a.MathEquals(function.Identity, null)).ToArray();
                return FunctionWrappers.FromFunctionAndArgs(function, newArgs);
            }

            // Calls that are left unchanged fall through to the base visitor.
            return base.Visit(wrapper);
        }
    }

    internal class TextOrNailedExpressionUIStateFactory
        : ExpressionUIStateFactory
    {        
        /// <summary>
        /// The first of the text-or-nailed options: nailed for short display strings, else linear.
        /// </summary>
        public override Common.Graphics.Expressions.IExpressionUIState FromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, Common.Graphics.Expressions.IExpressionUIState recycleMe = null)
        {
            // Only the token and window are passed on. The editing flag, cursor override and
            // recycle state are not used, and the first option is always taken.
            return ExpressionUIStateOptionFactories.TextOrNailed.FromToken(token, window)[0];
        }
    }
    
}
