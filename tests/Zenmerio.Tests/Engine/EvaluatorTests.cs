using System.Numerics;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Tests.Engine {
	/// <summary>
	/// Calculations through the evaluator the calculator runs (TokenExpression.Evaluate on a window
	/// model), on the forms the keypad and the menus insert. The start sets the operating system and
	/// the output forms (CoreStartupTasks.PreStartup); these tests do the same two steps.
	/// </summary>
	public class EvaluatorTests {
		static CalculatorWindowModel Window(AngleMode angleMode = AngleMode.Radians) {
			WJOperatingSystem.Current ??= new UnknownOperatingSystem();
			CoreStartupTasks.InjectOutputForms();
			var settings = Settings.New(SettingsSetupTypes.LoadFromEmptyTable);
			settings.AngleMode = angleMode;
			return new CalculatorWindowModel(null, null, settings, null, null, true);
		}

		static IWrapper Evaluate(string typed, AngleMode angleMode = AngleMode.Radians)
			=> TokenExpression.Evaluate(typed, Window(angleMode));

		[Fact]
		public void MultiplicationBindsBeforeAddition() {
			Assert.Equal(14, Evaluate("2+3*4").DoublePayload);
		}

		[Theory]
		[InlineData("sin(π/2)", AngleMode.Radians)]
		[InlineData("sin(90)", AngleMode.Degrees)]
		public void SineReadsTheAngleMode(string typed, AngleMode angleMode) {
			Assert.Equal(1, Evaluate(typed, angleMode).DoublePayload, 12);
		}

		[Fact]
		public void MatrixDeterminantAndInverse() {
			Assert.Equal(-2, Evaluate("det({{1, 2}, {3, 4}})").DoublePayload, 12);
			var inverse = Evaluate("mInverse({{1, 2}, {3, 4}})").ToDoubleMatrix(true);
			var expected = new[] { new[] { -2.0, 1 }, new[] { 1.5, -0.5 } };
			for (int r = 0; r < 2; r++)
				for (int c = 0; c < 2; c++)
					Assert.Equal(expected[r][c], inverse[r][c], 12);
		}

		[Fact]
		public void MatrixKeyReadsTheWindowsMatrix() {
			// A window without a store still has its tables; MatrixA starts as the 2x2 identity.
			Assert.Equal(1, Evaluate("det(MatrixA)").DoublePayload, 12);
		}

		[Fact]
		public void VectorProductsTakePlainLists() {
			// A plain list is no matrix; the conversion gives none and the vector form is read.
			Assert.Equal(11, Evaluate("dot({1, 2}, {3, 4})").DoublePayload, 12);
			Assert.Equal(new[] { 0.0, 0, 1 }, Evaluate("cross({1, 0, 0}, {0, 1, 0})").ToDoubleList(true));
			Assert.Equal("Singular matrix", Evaluate("mInverse({{1, 2}, {2, 4}})").ErrorPayload);
		}

		[Fact]
		public void ImaginaryUnitSquaredIsMinusOne() {
			Assert.Equal(new Complex(-1, 0), Evaluate("i*i").ComplexPayload);
		}

		[Theory]
		[InlineData("1/0")]
		[InlineData("1.5/0")]
		[InlineData("7/(2-2)")]
		public void DivisionByZeroGivesItsErrorOnEveryNumberPath(string typed) {
			// Whole numbers divide exactly (as fractions), decimals as doubles; both write the error.
			Assert.Equal("Division by Zero", Evaluate(typed).ErrorPayload);
		}

		[Fact]
		public void UnbalancedOpenParenIsAParseError() {
			// The calculator's = closes an unmatched paren before it evaluates; evaluated as it
			// stands, the expression is a parse error.
			Assert.Equal("Parse error!", Evaluate("(2+3").ErrorPayload);
			Assert.Equal(5, Evaluate("(2+3)").DoublePayload);
		}

		[Theory]
		[InlineData("-2^2", -4)]
		[InlineData("2(3+1)", 8)]
		[InlineData("12/4/3", 1)]
		[InlineData("2-3-4", -5)]
		public void NegationPowersImplicitProductsAndLeftToRight(string typed, double expected) {
			Assert.Equal(expected, Evaluate(typed).DoublePayload, 12);
		}

		[Fact]
		public void CombinationsOfANegativeNumberTakeTheExtension() {
			// C(-1, 2) = (-1)^2 C(2, 2) = 1.
			Assert.Equal(1, Evaluate("comb(-1, 2)").DoublePayload, 12);
			// C(-3, -5) = (-1)^2 C(4, 2) = 6.
			Assert.Equal(6, Evaluate("comb(-3, -5)").DoublePayload, 12);
		}

		[Fact]
		public void RoundUpOfAFractionGoesUp() {
			Assert.Equal(-1, Evaluate("roundUp(-3/2)").DoublePayload, 12);
		}

		[Fact]
		public void DegreesToDmsKeepsTheSignBelowOneDegree() {
			Assert.StartsWith("-0°30′0", Evaluate("DegToDMS(-0.5)").StringPayload);
		}

		[Fact]
		public void RiemannSumIsReadBackFromItsParserName() {
			var sum = (GenericUserExpressionFunction)FunctionLookups.FunctionNamed("riemanny1");
			sum.ApplyWindowModel(Window());
			Assert.IsType<UserEquationRiemannSum>(FunctionLookups.FunctionNamed(sum.GetParserName()));
		}

		[Fact]
		public void TheDefaultCursorPathKeepsTheCursorAfterAClosingBrace() {
			var expression = TokenExpression.Decode("{1,2}+3");
			expression.SetCursorIndexPath(true, 5);
			Assert.Equal(5, expression.GetCursorLogicalIndex());
		}

		[Fact]
		public void ARecycledMatrixDisplayShowsTheNewEntries() {
			var window = Window();
			var old = ExpressionUIStateFactories.Matrix.SpecificFromToken(TokenExpression.Decode("{{1,2},{3,4}}"), window, false);
			var state = ExpressionUIStateFactories.Matrix.SpecificFromToken(TokenExpression.Decode("{{5,2},{3,4}}"), window, false, null, old);
			Assert.Equal("5", ((IGetText)state.ContentState.Entries[0][0]).GetText());
		}
	}
}
