/*
 * Holds the fixed text of user-facing error messages, plus small builders that fill templates with
 * verbs, conjunctions, type names and counts taken from function and wrapper objects. The
 * square-matrix properties are computed once, when the type is initialised, through
 * NonsquareMatrixError. InputTooLargeFor and the undefined-name builders attach the prefix and
 * suffix constants, so editing one of those constants changes every message built from it.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    /// <summary>
    /// Error messages shown to the user, together with helpers that build them.
    /// </summary>
    static class ErrorMessages
    {
        public const string NoData = "no data";
        /// <summary>
        /// The argument sits between "To" and "we need"; for example "invert" yields "To invert we
        /// need a square matrix!".
        /// </summary>
        public static string NonsquareMatrixError(string verbWithOptionalPreposition)
        {
            return "To " + verbWithOptionalPreposition + " we need a square matrix!";
        }

        /// <summary>
        /// Joins the prefix and purpose with a single space; for example "factorial" yields "Input
        /// too large for factorial".
        /// </summary>
        public static string InputTooLargeFor(string purpose)
        {
            return InputTooLargePrefix + " " + purpose;
        }

        /// <summary>
        /// Evaluated once during type initialisation, so later callers all read the same string.
        /// </summary>
        public static string InvertNonsquareMatrix { get; } = NonsquareMatrixError("invert");

        public static string EigenvaluesNeedSquareMatrix { get; } = NonsquareMatrixError("find the Eigenvalues");

        public static string EigenvectorsNeedSquareMatrix { get; } = NonsquareMatrixError("find the Eigenvectors");

        public static string CrossProductRequiresVectorsOfEqualLength { get; } =
            "Cross product requires two vectors with the same length (usually 3)";

        public static string UserFunctionNotBoundToStore { get; } =
            "There is no source for the value of the user expression. This is probably a programmer error. Please report.";

        public const string NoExpressionError = "Old data? If a regular event, please report";

        /// <summary>
        /// The verb and conjunction come from the function, and each operand's name comes from
        /// GetMathName. With verb "add", conjunction "and" and operands named vector and matrix,
        /// the result is "Can't add a vector and a matrix.".
        /// </summary>
        public static string WrongTypes(VisitingFunction function, IWrapper first, IWrapper second)
        {
            var verb = function.GetVerb();
            var conjunction = function.GetConjunction();
            var firstWrapperName = IWrapperAdditions.GetMathName(first);
            var secondWrapperName = IWrapperAdditions.GetMathName(second);

            return $"Can't {verb} a {firstWrapperName} {conjunction} a {secondWrapperName}.";
        }

        /// <summary>
        /// Single-operand form: only the function's verb and one wrapper name are used.
        /// </summary>
        public static string WrongTypes(VisitingFunction function, IWrapper input)
        {
            var verb = function.GetVerb();
            var wrapperName = IWrapperAdditions.GetMathName(input);
            return $"Can't {verb} a {wrapperName}";
        }

        public const string DivisionByZero = "Division by Zero";
        public const string ComplexOverflow = "complex overflow";
        public const string ComplexUnderflow = "complex underflow";
        public const string CyclicFunctionDefinitions = "Cyclic definitions detected!";
        public const string MissingErrorMessage = "Error message is missing!";
        /// <summary>
        /// Starts with a space because the symbol name is prepended directly, with no separator.
        /// </summary>
        public const string UndefinedConstantSuffix = " is undefined.  You can define it by tapping the button at the right of its row of the table of constants.";
        public static string UndefinedConstant(string symbolName)
        {
            return symbolName + UndefinedConstantSuffix;
        }

        public const string UndefinedFunctionSuffix = " is undefined.  You can define it from the equations tab.";

        public static string UndefinedFunction(string functionName)
        {
            return functionName + UndefinedFunctionSuffix;
        }

        /// <summary>
        /// isConstant chooses between the constant wording (which points to the constants table)
        /// and the function wording (which points to the equations tab).
        /// </summary>
        public static string UndefinedFunctionOrConstant(string name, bool isConstant)
        {
            return isConstant ? UndefinedConstant(name) : UndefinedFunction(name);
        }

        /// <summary>
        /// Begins with a space so it can be appended to another message.
        /// </summary>
        public const string ProgrammerError = " Programmer error.  Please report!";

        public const string PowerOfNonsquareMatrix =
            "To raise a matrix to a power, the matrix must be square!";

        public const string InvalidMatrixEntries = "Invalid matrix entries!";

        /// <summary>
        /// Passes the function's FunctionName to the string overload below.
        /// </summary>
        public static string VectorLengthMismatchNoun(UnwrappingFunction function, int count1, int count2)
        {
            return VectorLengthMismatchNoun(function.FunctionName, count1, count2);
        }

        /// <summary>
        /// For name "dot product" with counts 3 and 4, this yields "In order to compute the dot
        /// product, lengths must match. But they are 3 and 4.".
        /// </summary>
        public static string VectorLengthMismatchNoun(string name, int count1, int count2)
        {
            return "In order to compute the " + name + ", lengths must match. But they are " + count1 + " and " +
                   count2 + ".";
        }

        /// <summary>
        /// Compares the coarse type names from GetWrapperType(true) first. If they differ, those
        /// names alone explain the mismatch. If they are equal, the detailed descriptions from
        /// DetailedListWrapperTypes are used instead, so the message still tells the two lists
        /// apart.
        /// </summary>
        public static string ListMismatchVerb(UnwrappingFunction function, ListWrapper list1, ListWrapper list2)
        {
            var wrapperType1 = list1.GetWrapperType(true);
            var wrapperType2 = list2.GetWrapperType(true);

            var wrapperName1 = wrapperType1.GetName();
            var wrapperName2 = wrapperType2.GetName();
            var verb = function.GetVerb();
            string result;
            if (wrapperName1 != wrapperName2)
            {
                result = $"Can't {verb} a {wrapperName1} and a {wrapperName2}.";
            }
            else
            {
                var detailed1 = DetailedListWrapperTypes.FromListWrapper(list1);
                var detailed2 = DetailedListWrapperTypes.FromListWrapper(list2);
                var detailed1Name = detailed1.DetailedDescription();
                var detailed2Name = detailed2.DetailedDescription();
                result = $"Can't {verb} a {detailed1Name} and a {detailed2Name}.";
            }

            return result;
        }

        public const string MatrixNonintegerPower =
            "Taking a non-integer power of a matrix is a problematic undertaking.  If there is an answer, it is " +
            "generally not unique.";

        public const string SignOfUndefinedNumber = "Sign of undefined number";

        /// <summary>
        /// Each count is rendered by StringAdditions.PluralString, so the wording follows the
        /// count, such as one column against several rows.
        /// </summary>
        public static string MatrixMultiplicationSizeMismatch(int m1Columns, int m2Rows)
        {
            var firstPart = StringAdditions.PluralString("column", m1Columns, true);
            var secondPart = StringAdditions.PluralString("row", m2Rows, true);
            return "First matrix has " + firstPart + "; second matrix has " + secondPart +
                   ". Can't multiply because numbers don't match.";
        }

        public const string UndefinedMatrixEntries = "Not all entries in the matrix are defined!";

        public const string InvalidDeterminant = "To take the determinant, input must be a square matrix with complex entries.";
        public const string InvalidMatrix = "Invalid matrix";
        public const string SingularMatrix = "Singular matrix";

        /// <summary>
        /// Inputs that IsComplexMatrix accepts get InvalidMatrixEntries; anything else gets
        /// RequireMatrix.
        /// </summary>
        public static string InvalidOrNonMatrixError(IWrapper supposedToBeAMatrix)
        {
            return supposedToBeAMatrix.IsComplexMatrix()
                ? ErrorMessages.InvalidMatrixEntries
                : RequireMatrix;
        }

        /// <summary>
        /// Has no subject, so it reads as the end of a sentence that names the operand.
        /// </summary>
        public const string RequireMatrix = "should be a matrix";

        public const string Cholesky =
            "Cholesky factorization input must be a Hermetian matrix (or a symmetric real matrix).";

        public const string InputTooLargePrefix = "Input too large for";

        public const string Undefined = "undefined";
    }
}
