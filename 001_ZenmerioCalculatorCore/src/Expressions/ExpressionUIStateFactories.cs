/*
 * Central registry of display-state factories. Shared instances cover the nailed, text, matrix and
 * top-level layouts. Helper methods build a new factory on each call for adjustable grids,
 * constants, prefix and suffix decorations and user equations. Matrix is built on the lazily
 * created Grid factory. NoExpressionErrorFactory is the shared constant state that other fallbacks
 * return when nothing else renders a token.
 */
using System;

using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Contexts;
using Drawing = System.Drawing;

namespace Zenmerio.Calculator.Core.Expressions
{
	public static partial class ExpressionUIStateFactories
	{
		/// <summary>
		/// Creates a new factory on each call, taking its variable names from TypicalVariableNames
		/// for nVariables.
		/// </summary>
		internal static SystemOfEquationsExpressionUIStateFactory SystemOfEquations(
			int nVariables
		)
		{
			return new SystemOfEquationsExpressionUIStateFactory(
				SystemOfEquationsExpressionUIStateFactory.TypicalVariableNames(nVariables)
			);
		}

		public static NailedExpressionUIStateFactory Nailed { get; } = new NailedExpressionUIStateFactory();

		public static TextExpressionUIStateFactory Text { get; } = new TextExpressionUIStateFactory();

		/// <summary>
		/// Reads Grid during static initialization, which creates the lazy grid instance at that
		/// point if it does not exist yet.
		/// </summary>
		public static MatrixExpressionUIStateFactory Matrix { get; } = new MatrixExpressionUIStateFactory(Grid);

		internal static HackishCalculatorTopLevelExpressionUIStateFactory CalculatorTopLevel { get; } = new HackishCalculatorTopLevelExpressionUIStateFactory();

		private static GridExpressionUIStateFactory _Grid;

		/// <summary>
		/// Created on first access and reused by every later read.
		/// </summary>
		public static GridExpressionUIStateFactory Grid
		{
			get
			{
				if (_Grid == null)
				{
					_Grid = new GridExpressionUIStateFactory();
				}
				return _Grid;
			}
		}

		public static AdjustableGridExpressionUIStateFactory AdjustableGrid(Action notify)
		{
			return new AdjustableGridExpressionUIStateFactory(notify);
		}

		/// <summary>
		/// Each call builds a new adjustable grid around notify, so matrices from separate calls do
		/// not share a grid.
		/// </summary>
		public static MatrixExpressionUIStateFactory AdjustableMatrix(Action notify)
		{
			return new MatrixExpressionUIStateFactory(AdjustableGrid(notify));
		}

		public static ConstantExpressionUIStateFactory NoExpressionErrorFactory { get; } = Constant(TextExpressionUIStateFactory.NoExpressionError);
		public static ConstantExpressionUIStateFactory Constant(string text)
		{
			return Constant(TextExpressionUIStates.Constant(text));
		}
		public static ConstantExpressionUIStateFactory Constant(IExpressionUIState state)
		{
			return new ConstantExpressionUIStateFactory(state);
		}

		/// <summary>
		/// The prefix and suffix lambdas call the equation's getters each time a state is built, so
		/// they reflect the equation as it is then, not as it was when this factory was made.
		/// </summary>
		public static PrefixAndSuffixUIStateFactory UserEquationInner(
			UserEquation expression
		)
		{
			Func<IExpressionUIState, IExpressionUIState> prefix = (state) =>
				TextExpressionUIStates.ConstantFromAbstract(
					expression.GetExpressionDisplayPrefix(true, false),
					state
				);
			Func<IExpressionUIState, IExpressionUIState> suffix = (state) =>
				TextExpressionUIStates.ConstantFromAbstract(
					expression.GetExpressionDisplaySuffix(true, false),
					state
				);
			return new PrefixAndSuffixUIStateFactory(prefix, suffix, true);
		}

		public static ExpressionUIStateFactory Wrapper(Func<IExpressionUIStateFactory> getFactory)
		{
			return new WrapperExpressionUIStateFactory(getFactory);
		}

		public static ExpressionUIStateFactory UserEquation(UserEquation equation)
		{
			var inner = UserEquationInner(equation);
			// The wrapper's getter always hands back the same inner factory captured here.
			return Wrapper(() => inner);
		}

		public static PrefixAndSuffixUIStateFactory PrefixAndSuffix(
			string prefix,
			string suffix,
			bool ignoreAttributeDisplayString = false
		)
		{
			return new PrefixAndSuffixUIStateFactory(
				(state) => TextExpressionUIStates.ConstantFromAbstract(prefix, state),
				(state) => TextExpressionUIStates.ConstantFromAbstract(suffix, state),
				ignoreAttributeDisplayString
			);
		}
	}
}
