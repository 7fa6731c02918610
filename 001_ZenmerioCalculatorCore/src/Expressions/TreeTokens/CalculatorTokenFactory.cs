/*
 * Builds the individual tokens that make up calculator expressions. Numbers, strings, booleans and
 * errors become wrapper values. Operators and brackets become TreeTextTokens holding their single
 * character. Names become symbol, variable, relation or function tokens. Function-style tokens are
 * told apart by a trailing "(": function names must end with one, and user constant and matrix
 * names must not.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
public static class CalculatorTokenFactory
{
    /// <summary>
    /// Created once by the static initializer, so every caller gets this same instance rather than
    /// a new one.
    /// </summary>
    public static Wrapper NullWrapper { get; } = new NullWrapper();

    public static Wrapper CreateNumberToken(double value)
    {
        return new DoubleWrapper(value);
    }

    public static Wrapper CreateNumberToken(System.Numerics.Complex value)
    {
        return new ComplexWrapper(value);
    }


    public static ITreeToken CreateSymbolToken(string name)
    {
        // The display name is written onto the object that ValueForSymbol returns, so that value's
        // AttributeDisplayString reflects the name used here.
        var value = SymbolTokenValues.ValueForSymbol(name);
        value.AttributeDisplayString = name;
        return value;
    }


    public static ITreeToken CreateUserConstantToken(string name)
    {
        // User constants share FunctionToken with functions, but their name has no "(". A name
        // such as "sin(" is rejected here and belongs to CreateFunctionToken.
        if (name.EndsWith("("))
            {
            throw new SomethingIsWrongException();
            }
        var function = new FunctionToken(name);
        ITreeToken result = function;
        return result;
    }


    public static ITreeToken CreateVariableToken(string name)
    {
        return new VariableToken(name);
    }


    public static ITreeToken CreateRelationToken(string text)
    {
        return new RelationToken(text);
    }

    public static ITreeToken CreateStringToken(string content)
    {
        var strToken = new StringWrapper(content);
        return strToken;
    }

    public static ITreeToken CreateFunctionToken(string text)
    {
        // The trailing "(" is required and is kept as part of the token text, for example "sin(".
        if (!text.EndsWith("("))
            {
            throw new SomethingIsWrongException();
            }
        var function = new FunctionToken(text);
        ITreeToken result = function;
        return result;
    }


    public static ITreeToken CreateBooleanToken(string name)
    {
        bool value;
        // Boolean.TryParse accepts "true" or "false" in any letter case, with surrounding
        // whitespace allowed. Any other text, including null, gives a false token instead of
        // failing.
        var parsed = Boolean.TryParse(name, out value);
        if (parsed)
            {
            return new BoolWrapper(value);
            }
        return new BoolWrapper(false);
    }

    public static ITreeToken CreateDigitToken(string digits)
    {
        ITreeToken result = new DigitToken(digits);
        return result;
    }
    
    /// <summary>
    /// Each operator and bracket method returns a new TreeTextToken holding that single character,
    /// so no two calls share a token.
    /// </summary>
    public static ITreeToken CreateAddToken()
    {
        ITreeToken result = new TreeTextToken("+");
        return result;
    }

    public static ITreeToken CreateSubtractToken()
    {
        ITreeToken result = new TreeTextToken("-");
        return result;
    }


    public static ITreeToken CreateDivideToken()
    {
        ITreeToken result = new TreeTextToken("/");
        return result;
    }

    public static ITreeToken CreateMultiplyToken()
    {
        ITreeToken result = new TreeTextToken("*");
        return result;
    }

    public static ITreeToken CreatePowerToken()
    {
        ITreeToken result = new TreeTextToken("^");
        return result;
    }

    public static ITreeToken CreateCommaToken()
    {
        ITreeToken result = new TreeTextToken(",");
        return result;
    }

    public static ITreeToken CreateOpenParenToken()
    {
        ITreeToken result = new TreeTextToken("(");
        return result;
    }

    public static ITreeToken CreateCloseParenToken()
    {
        ITreeToken result = new TreeTextToken(")");
        return result;
    }


    public static ITreeToken CreateOpenBraceToken()
    {
        ITreeToken result = new TreeTextToken("{");
        return result;
    }

    public static ITreeToken CreateCloseBraceToken()
    {
        ITreeToken result = new TreeTextToken("}");
        return result;
    }

    public static ITreeToken CreateBigEToken()
    {
        ITreeToken result = new TreeTextToken("E");
        return result;
    }


    public static ITreeToken CreateMatrixToken(string matrixName)
    {
        if (matrixName.EndsWith("("))
            {
            throw new SomethingIsWrongException();
            }
        // The token gets a "Matrix" prefix on its first name argument, so a matrix named "A"
        // becomes "MatrixA", and the bare name is passed as the second argument.
        var function = new FunctionToken("Matrix" + matrixName, matrixName);
        ITreeToken result = function;
        return result;
    }


    public static Wrapper CreateUndefinedErrorToken()
    {
        // This error wrapper always carries the message "undefined".
        var result = new ErrorWrapper("undefined");
        return result;
    }
}
}
