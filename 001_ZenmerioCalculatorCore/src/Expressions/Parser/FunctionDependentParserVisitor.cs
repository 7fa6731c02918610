/*
 * Turns an ANTLR parse tree of a calculator expression into an evaluator. The abstract visitor
 * matches each binary-operator rule to its two child contexts and a wrapper-function factory from
 * FunctionLookups. It visits the left child, then the right, and lets the subclass's BinOp combine
 * the results. List and function-call rules collect their child results and pass them to
 * HandleListContent or HandleFunctionCall. GenericParserVisitor sets the result type to a closure
 * from an evaluation parameter to an IWrapper. Parsing therefore builds a closure tree once, and
 * each evaluation calls it with the current variable values.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Antlr;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;

using Antlr4.Runtime.Tree;
using static Antlr.CalculatorExpressionParser;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

using static Zenmerio.Calculator.Core.Functions.Visiting.FunctionLookups;




namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	/// <summary>
	/// An extended version of the ANTLR-generated CalculatorExpressionParserBaseVisitor.
	/// </summary>
	/// <typeparam name="TResult">
	/// Result type of the visitor.
	/// </typeparam>
	/// <remarks>
	/// Overrides the defaults of the generated <see cref="CalculatorExpressionParserBaseVisitor{TResult}"/>.
	/// When we have a base expression with two branches, both are visited and combined.
	/// </remarks>
	internal abstract class FunctionDependentParserVisitor<TResult> : CalculatorExpressionParserBaseVisitor<TResult> {

		/// <summary>
		/// Takes a factory rather than a ready function, so the subclass decides when the wrapper
		/// function is created; GenericParserVisitor creates one each time the returned combiner
		/// runs, that is, once per binary node while the tree is visited.
		/// </summary>
		protected abstract Func<TResult, TResult, TResult> BinOp(System.Func<IWrapperFunction> f);
		protected abstract TResult HandleListContent(
			IEnumerable<TResult> userParams
		);

		/// <summary>
		/// Receives the bare name (the trailing '(' is already stripped) and the argument results;
		/// constants such as pi arrive here with an empty argument sequence.
		/// </summary>
		protected abstract TResult HandleFunctionCall(
			string functionName,
			IEnumerable<TResult> userParams
		);

		public FunctionDependentParserVisitor() {
		}

		/// <summary>
        /// Visits both branches and combines their results with the given operation.
        /// </summary>
        protected TResult _ApplyBinOp(ParserRuleContext left, ParserRuleContext right, Func<TResult, TResult, TResult> op) {
			// The left child is visited before the right, so for a-b the value of a is always arg1
			// of op.
			TResult arg1 = left.Accept(this);
			TResult arg2 = right.Accept(this);
			return op(arg1, arg2);
        }

		/// <summary>
		/// Uses the same overridable multiplication factory as explicit multiplication, so a
		/// subclass hook such as the window model applies to both forms.
		/// </summary>
		public sealed override TResult VisitImplicitMultiplication(ImplicitMultiplicationContext context) {
            var arg1 = context.multDivExpr();
            var arg2 = context.powExpr();
			return this._ApplyBinOp(arg1, arg2, GetMultiplicationFunction());
        }

		/// <summary>
		/// Method groups such as Addition or Subtraction resolve to this overload, which turns the
		/// factory into a combiner via BinOp.
		/// </summary>
		protected TResult _ApplyBinOp(ParserRuleContext left, ParserRuleContext right, Func<IWrapperFunction> f) {
            var F = BinOp(f);
            return this._ApplyBinOp(left, right, F);
        }

        public sealed override TResult VisitAddition(AdditionContext context) {
            var arg1 = context.addSubtractExpr();
            var arg2 = context.multDivExpr();

			return this._ApplyBinOp(arg1, arg2, Addition);

		}

		/// <summary>
		/// Virtual so GenericParserVisitor can wrap the factory; both multiplication rules call
		/// this instead of using Multiplication directly.
		/// </summary>
		public virtual Func<UnwrappingFunction> GetMultiplicationFunction() {
            return Multiplication;
        }

		public sealed override TResult VisitMultiplication(MultiplicationContext context) {
            var f = GetMultiplicationFunction();

            return _ApplyBinOp(context.multDivExpr(), context.negationExpr(), f);

		}

		public sealed override TResult VisitSubtraction(SubtractionContext context) {
            var arg1 = context.addSubtractExpr();
			var arg2 = context.multDivExpr();

			return this._ApplyBinOp(arg1, arg2, Subtraction);

		}

		public sealed override TResult VisitDivision(DivisionContext context) {
            var arg1 = context.multDivExpr();
			var arg2 = context.negationExpr();

			return this._ApplyBinOp(arg1, arg2, Division);
			

		}

		public override TResult VisitPowRaise(PowRaiseContext context) {
            var arg1 = context.powExpr();
            var arg2 = context.negationExpr();

            return _ApplyBinOp(arg1, arg2, Power);
        }

		public sealed override TResult VisitLessThan(LessThanContext context) {
            var arg1 = context.relationExpr();
            var arg2 = context.addSubtractExpr();

            return _ApplyBinOp(arg1, arg2, LessThan);
		}

		public sealed override TResult VisitLessThanOrEqual(LessThanOrEqualContext context) {
            var arg1 = context.relationExpr();
            var arg2 = context.addSubtractExpr();

            return _ApplyBinOp(arg1, arg2, LEq);
        }

		public sealed override TResult VisitGreaterThan(GreaterThanContext context) {
            var arg1 = context.relationExpr();
            var arg2 = context.addSubtractExpr();

            return _ApplyBinOp(arg1, arg2, GreaterThan);
        }

		public sealed override TResult VisitGreaterThanOrEqual(GreaterThanOrEqualContext context) {
            var arg1 = context.relationExpr();
            var arg2 = context.addSubtractExpr();

            return _ApplyBinOp(arg1, arg2, GEq);
        }

		public sealed override TResult VisitEmptyList(EmptyListContext context) {
            var enumerator = Enumerable.Empty<TResult>();
            return HandleListContent(enumerator);
		}

		/// <summary>
		/// Only delegates; the singleton or compound content rule builds the list through
		/// HandleListContent.
		/// </summary>
		public sealed override TResult VisitNonemptyList(NonemptyListContext context) {
            return context.nonemptyListContent().Accept(this);
		}

		public override TResult VisitSingletonListContent(SingletonListContentContext context) {
            var enumerator = new[] { context.topLevelExpr().Accept(this) };
            return HandleListContent(enumerator);
        }

		public override TResult VisitNonemptyListEntry(NonemptyListEntryContext context) {
            return this.Visit(context.topLevelExpr());
        }

		// Split off to make this actually readable 
		public IEnumerable<TResult> GetCompoundListContent(CompoundListContentContext context) {
            {
                var firstChildItem = context.topLevelExpr();
                yield return this.Visit(firstChildItem);
            }

            {
                var listContext = context.commaAndExprList();

                // Any list context that is not CAEOne is handled as CAEMany.
                var caeOneContext = listContext as CAEOneContext;
                var caeManyContext = listContext as CAEManyContext;

                if (caeOneContext != null) {
                    var caeContext = caeOneContext.commaAndExpr();

                    yield return this.Visit(caeContext);
                }
                else {
                    var caeContextArray = caeManyContext.commaAndExpr();

                    foreach (var caeContext in caeContextArray) {
                        yield return this.Visit(caeContext);
                    }
                }
                
            }
        }

		public override TResult VisitCompoundListContent(CompoundListContentContext context) {
            var enumerator = GetCompoundListContent(context);

            return HandleListContent(enumerator);
        }

		/// <summary>
		/// A named constant goes through the function lookup as a call with no arguments.
		/// </summary>
		public override TResult VisitMyConstant(MyConstantContext context) { // e.g. pi
            var functionName = context.MYCONSTANT().GetText();

            var enumerator = Enumerable.Empty<TResult>();

            return HandleFunctionCall(functionName, enumerator);
        }

		public sealed override TResult VisitFunctionCall(FunctionCallContext context) {
            // The FUNC token carries its opening parenthesis, e.g. "sin(" becomes "sin"; TrimEnd
            // strips every trailing '('.
            var functionName = context.FUNC().GetText().TrimEnd('(');

            // Select is deferred, so arguments are visited only when HandleFunctionCall's
            // implementation enumerates them.
            var enumerator = context.functionArgument()
                .Select(x => x.Accept(this))
            ;

            return HandleFunctionCall(functionName, enumerator);
        }

        public override TResult VisitNegation(NegationContext context) {
            return context.negationExpr().Accept(this);
        }

        public override TResult VisitParens(ParensContext context) {
            return context.addSubtractExpr().Accept(this);
        }

        public override TResult VisitMainRelation(MainRelationContext context)
        {
            if (context.ChildCount == 1)
                return context.topLevelExpr().Accept(this);
            else
                // cannot compute anything else here
                return default(TResult);
        }
	}


    /// <summary>
    /// Fixes TResult to a closure over the evaluation parameter, so the expression is compiled once
    /// and can be evaluated repeatedly with different variable values.
    /// </summary>
    internal class GenericParserVisitor : FunctionDependentParserVisitor<Func<IEvaluationParameter, IWrapper>>, IGetWindowModel {
        
        public IEvaluationParameter EvaluationParameter { get; set; }
        public NullEvaluationStrategy NullStrategy { get; set; }

        public NumericalWrapperStrategy MyNumericalWrapperStrategy { get; set; }
        public CalculatorWindowModel WindowModel { get; set; }
        public CalculatorWindowModel GetWindowModel() => this.WindowModel;

        public GenericParserVisitor(EvaluationContext context) {
            WindowModel = context.WindowModel;
            NullStrategy = context.NullStrategy;
            MyNumericalWrapperStrategy = context.NumberStrategy;
        }

        /// <summary>
        /// Each multiplication function the factory creates gets this visitor (an IGetWindowModel)
        /// through ApplyWindowModel, so it sees the WindowModel current when it is created.
        /// </summary>
        public override Func<UnwrappingFunction> GetMultiplicationFunction() {
            var raw = base.GetMultiplicationFunction();
            return () => { 
                var f = raw();
                f.ApplyWindowModel(this);
                return f;
            };
        }

		/// <summary>
		/// The returned closure evaluates each element closure with the same parameter, in order,
		/// and packs the results into a new ListWrapper; an empty sequence gives an empty
		/// ListWrapper. Because userParams may be a lazy iterator, the enumeration, and any
		/// visiting it does, repeats on every call.
		/// </summary>
		protected override Func<IEvaluationParameter, IWrapper> HandleListContent(IEnumerable<Func<IEvaluationParameter, IWrapper>> userParams) { 
            return (parameter) => {
                var list = new List<IWrapper>();

                foreach (var p in userParams) {
                    var result = p(parameter);
                    list.Add(result);
                }

                return new ListWrapper(list);
            };
        }

		public override Func<IEvaluationParameter, IWrapper> VisitNegation(NegationContext context) {

            // The operand is compiled once; the negation function is created once here and applied
            // through F1 on each evaluation.
            var innerLeaf = context.negationExpr().Accept(this);

			var f = Negation();
			return (p) => {
				return f.F1(innerLeaf(p));
			};
        }

		public override Func<IEvaluationParameter, IWrapper> VisitSingletonString(SingletonStringContext context) {
            
            var rightMost = context.STRING();

            // The wrapper is built once at parse time, and every evaluation returns the same
            // instance.
            var wrapper = rightMost.GetIWrapper();

            // convert to lambda expression with a const function
            return (_) => {
                return wrapper;
            };

        }

        private string GrabStringFromSingletonString(ITerminalNode node) {

            var wrapper = node.GetIWrapper();
            return wrapper.StringPayload;
        }

        /// <summary>
        /// Joins the literal leading STRING payload with the payload of the evaluated remainder,
        /// e.g. "ab" followed by "cd" gives "abcd"; the right side is re-evaluated on each call.
        /// </summary>
        public override Func<IEvaluationParameter, IWrapper> VisitCompoundString(CompoundStringContext context) {

            var left = GrabStringFromSingletonString(context.STRING());
            var right = Visit(context.stringExpr());

            Func<IEvaluationParameter, string> rUnwrapped = (parameter) => {

                var w = right(parameter);

                return $"{left}{w.StringPayload}";
            };

            return (parameter) => {
                var unwrappedString = rUnwrapped(parameter);
                return new StringWrapper(unwrappedString, false);
            };

        }

		public override Func<IEvaluationParameter, IWrapper> VisitSymbol(SymbolContext context) {
            // A failure while building the symbol's wrapper is caught at parse time and becomes a
            // closure returning an ErrorWrapper, so it shows up as an evaluation result rather
            // than an exception.
            try {
                var node = context.SYMBOL();
                var wrapper = node.GetIWrapper();

                // convert to lambda expression with a const function
                return (_) => {
                    return wrapper;
                };
            }
            catch (Exception e) {
                return (_) => new ErrorWrapper(e.Message);
            }

        }

		public override Func<IEvaluationParameter, IWrapper> VisitParens(ParensContext context) {
            return context.addSubtractExpr().Accept(this);
        }

		public override Func<IEvaluationParameter, IWrapper> VisitNumber(NumberContext context) {

            var x = context.NUMBER().Payload;

            // Parsed once through the numeric strategy; the closure returns that same wrapper
            // every time.
            var r = _ParseGenericNumber(context);
			// convert to lambda expression with a const function
			return (parameter) => {
                return r;
            };

        }

		public override Func<IEvaluationParameter, IWrapper> VisitTerminal(ITerminalNode node) {

            var strategy = MyNumericalWrapperStrategy;

            // Any terminal visited directly is parsed with the numeric strategy.
            var leaf = strategy.Parse(node);
            
                // convert to lambda expression with a const function
            return (parameter) => {
				return leaf;
			};
        }

		public override Func<IEvaluationParameter, IWrapper> VisitNull(NullContext context) {
            // The null strategy supplies the whole closure, so how null evaluates is decided
            // entirely by the EvaluationContext.
            return NullStrategy.VisitNull();

        }

		public override Func<IEvaluationParameter, IWrapper> VisitEExpr(EExprContext context) {
            var x = _ParseGenericNumber(context);
            return (parameter) => x;
        }

        /// <summary>
        /// A FormatException is rethrown as CalculatorParserException, keeping the original as the
        /// inner exception; other exceptions propagate unchanged.
        /// </summary>
        protected IWrapper _ParseGenericNumber(ParserRuleContext context) {

            try {
                var strategy = MyNumericalWrapperStrategy;

                return strategy.Parse(context);
            } catch (FormatException e) {
                throw new CalculatorParserException(" Programmer error.  Please report!", e);
            }
        }

		public override Func<IEvaluationParameter, IWrapper> VisitVariable(VariableContext context) {

            // The whole rule text is the name; lookup is deferred to evaluation, so one compiled
            // tree serves any set of variable values.
            var variableName = context.GetText();

            return (parameter) => parameter.GetValue(variableName);

        }

        public override Func<IEvaluationParameter, IWrapper> VisitBoolean(BooleanContext context) {
            var boolText = context.GetText();
            // bool.TryParse accepts true/false in any letter case; any other text leaves boolValue
            // false.
            bool.TryParse(boolText, out var boolValue);
            var leaf = new BoolWrapper(boolValue);
            // convert to lambda expression with a const function
            return (parameter) =>
            {
                return leaf;
            };
        }

		public override Func<IEvaluationParameter, IWrapper> VisitPowRaise(PowRaiseContext context) {
            var arg1 = context.powExpr();
            var arg2 = context.negationExpr();

			// A non-null evaluator from CheckForFractionalExponent takes precedence; otherwise the
			// generic Power combination is used.
			var fractionalExponentEvaluator = CheckForFractionalExponent(arg1, arg2);

			var result = fractionalExponentEvaluator;
			if (result != null)
				return result;

			var fractionalEvaluator = _ApplyBinOp(arg1, arg2, Power);



			return fractionalEvaluator;
        }


		protected override Func<IEvaluationParameter, IWrapper> HandleFunctionCall(
			string functionName, 
			IEnumerable<Func<IEvaluationParameter, IWrapper>> userParams
		) {
			var windowModel = this.WindowModel;

			// The window model goes along with the name and argument closures, and the lookup
			// returns the closure for the call.
			return FunctionLookups.EvaluateFunction(functionName, windowModel, userParams);
		
		}

		/// <summary>
		/// Combines two evaluators with the given wrapper function.
		/// </summary>
		/// <param name="f"></param>
		protected override Func<
			Func<IEvaluationParameter, IWrapper>, 
			Func<IEvaluationParameter, IWrapper>,
			Func<IEvaluationParameter, IWrapper>
		> BinOp(Func<IWrapperFunction> f) {
            // f() is invoked when the combiner runs, giving each binary node its own wrapper
            // function, which F2Indirect binds to both operand closures.
            return (ew1, ew2) => IWrapperFunctionAdditions.F2Indirect(f(), ew1, ew2);
        }

		public static Func<IEvaluationParameter, IWrapper> CheckForFractionalExponent(
			ParserRuleContext left, 
			ParserRuleContext right
		) {
			// at this point we do not know if either of the branches is a complete expression tree
			// determining this however, involves expression evaluation.
			// similarly, we know nothing about the variable values.
			return null;
		}

	}
}
