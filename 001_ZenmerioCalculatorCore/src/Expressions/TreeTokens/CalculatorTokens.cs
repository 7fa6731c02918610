/*
 * Builds the tokens of a calculator expression tree from plain values or text. Numbers become
 * wrappers, symbols come from SymbolTokenValues with their name kept as the display string, and
 * most operators and brackets become TreeTextToken instances whose text alone fixes their type.
 * Function, matrix and user-constant tokens all use FunctionToken and are told apart by rules on a
 * trailing "(" that throw SomethingIsWrongException when broken.
 */
using System;
using System.Numerics;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Antlr4.Runtime.Tree;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public static class CalculatorTokens
	{
		public static Wrapper CreateNumberToken(Double value)
		{
			return Wrappers.Double(value);
		}
		public static Wrapper CreateNumberToken(Complex value)
		{
			return new ComplexWrapper(value);
		}
		public static Wrapper CreateComplexNaNToken()
		{
			return CreateNumberToken(ComplexAdditions.NaN);
		}
		public static ITreeToken CreateSymbolToken(String name, IGetWindowModel getStore = null)
		{
			// The looked-up value then gets the given name as its display string, so a symbol
			// shows as it was asked for, for example "π" from CreatePiToken.
			var value = SymbolTokenValues.ValueForSymbol(name);
			value.AttributeDisplayString = name;
			return value;
		}
		public static Wrapper NullWrapper { get; } = new NullWrapper();
		public static Boolean IsSymbolToken(this ITreeToken token, String name, IGetWindowModel getStore = null)
		{
			var compareMe = CreateSymbolToken(name, getStore);
			// Equality alone does not decide a match: the display strings must also agree, so a
			// token equal in value to the symbol but shown under another name does not count as
			// that symbol.
			return object.Equals(token, compareMe) && token.GetDisplayString() == compareMe.GetDisplayString();
		}
		public static ITreeToken CreatePiToken()
		{
			return CreateSymbolToken("π");
		}
		public static ITreeToken CreateRelationToken(String text)
		{
			return new RelationToken(text);
		}
		public static ITreeToken CreateEqualsToken()
		{
			return CreateRelationToken("=");
		}
		public static ITreeToken CreateLessThanToken()
		{
			return CreateRelationToken("<");
		}
		public static ITreeToken CreateStringToken(String content)
		{
			return new StringWrapper(content, false);
		}
		public static ITreeToken CreateFunctionToken(String text) //assuming "AFunction("
		{
			// A function token's text must end in "(", as in "sin("; plain "sin" throws.
			if (!text.EndsWithInvariant("(")) throw new SomethingIsWrongException();
			return new FunctionToken(text);
		}
		public static ITreeToken CreateBooleanToken(String name)
		{
			Boolean newValue;
			// Boolean.TryParse ignores case, so "True" and "false" both parse; any text it
			// rejects, such as "yes", yields a false token rather than an error.
			if (Boolean.TryParse(name, out newValue))
			{
				return new BoolWrapper(newValue);
			}
			return new BoolWrapper(false);
		}
		public static ITreeToken CreateDigitToken(String digits)
		{
			var result = new DigitToken(digits);
			return result;
		}
		public static ITreeToken CreateZeroToken()
		{
			return CreateDigitToken("0");
		}
		public static ITreeToken CreateAddToken()
		{
			return new TreeTextToken("+");
		}
		public static ITreeToken CreateSubtractToken()
		{
			return new TreeTextToken("-");
		}
		public static ITreeToken CreateDivideToken()
		{
			return new TreeTextToken("/");
		}
		public static ITreeToken CreateMultiplyToken()
		{
			return new TreeTextToken("*");
		}
		public static ITreeToken CreatePowerToken()
		{
			return new TreeTextToken("^");
		}
		public static ITreeToken CreateCommaToken()
		{
			return new TreeTextToken(",");
		}
		public static ITreeToken CreateOpenParenToken()
		{
			return new TreeTextToken("(");
		}
		public static ITreeToken CreateCloseParenToken()
		{
			return new TreeTextToken(")");
		}
		public static ITreeToken CreateOpenBraceToken()
		{
			return new TreeTextToken("{");
		}
		public static ITreeToken CreateCloseBraceToken()
		{
			return new TreeTextToken("}");
		}
		public static ITreeToken CreateBigEToken()
		{
			return new TreeTextToken("E");
		}
		public static ITreeToken CreateMatrixToken(String matrixName)
		{
			// Matrix names follow the reverse rule: a trailing "(" throws, and a name such as "A"
			// gives a FunctionToken with text "MatrixA" and "A" as its second argument.
			if (matrixName.EndsWithInvariant("(")) throw new SomethingIsWrongException();
			return new FunctionToken("Matrix" + matrixName, matrixName);
		}
		public static ITreeToken CreateVariableToken(String name)
		{
			return new VariableToken(name);
		}
		public static ITreeToken CreateUserConstantToken(String name)
		{
			if (name.EndsWithInvariant("(")) throw new SomethingIsWrongException();
			return new FunctionToken(name);
		}
		public static Wrapper CreateUndefinedErrorToken()
		{
			return new ErrorWrapper("undefined");
		}
		public static ITreeToken CreateTextToken(String text)
		{
			return new TreeTextToken(text);
		}
		public static ITreeToken CreateOperatorToken(String text)
		{
			return new TreeTextToken(text);
		}
	}
}
