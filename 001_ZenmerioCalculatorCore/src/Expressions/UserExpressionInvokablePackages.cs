/*
 * Describes user expressions that can be invoked by name and builds those descriptions from parsed
 * names. Each package carries a display name, a parser name, a minimum argument count, and either
 * an expression or a delegate that fetches one from a UserExpressionStore. The delegate runs only
 * when GetInvokable finds nothing cached, so store lookups happen lazily and the result is reused.
 * PackageNamed turns a name such as "y3", "k2", "y2'" or "MatrixA" into the matching package,
 * returning null for names it does not recognise.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Expressions
{
    internal class UserExpressionInvokablePackage
    {
        public String Name { get; private set; }
        [Preserve]
        public String ParserName { get; }
        public int MinimumNumberOfArguments { get; private set; }

        /// <summary>
        /// Used only to fill _Invokable on demand; the constructor that takes an expression leaves
        /// it unset.
        /// </summary>
        private Func<UserExpressionStore, UserExpression> InvokableGetter { get; set; }
        private UserExpression _Invokable { get; set; }

        /// <summary>
        /// The getter runs only when nothing is cached and ReturningNullCheck(getStore) returns
        /// true. A non-null result is kept, while a null result leaves the cache empty, so the next
        /// call tries again.
        /// </summary>
        public UserExpression GetInvokable(IGetExpressionStore getStore)
        {
            if ((_Invokable == null) && CommonDebug.ReturningNullCheck(getStore))
            {
                UserExpressionStore store = getStore.GetExpressionStore();
                _Invokable = InvokableGetter(store);
            }
            return _Invokable;
        }

        public UserExpressionInvokablePackage(string name, string parserName, int minArgs, Func<UserExpressionStore, UserExpression> getter)
        {
            this.Name = name;
            this.ParserName = parserName;
            this.MinimumNumberOfArguments = minArgs;
            this.InvokableGetter = getter;
        }

        /// <summary>
        /// Wraps an existing expression, so GetInvokable returns it directly. The argument count
        /// comes from the expression's NVariables, and ParserName is left unset.
        /// </summary>
        public UserExpressionInvokablePackage(UserExpression expression) {
            this._Invokable = expression;
            this.Name = expression.DisplayNameResolved;
            this.MinimumNumberOfArguments = expression.NVariables;
        }

        public override string ToString()
        {
            return ("[UserExpressionInvokablePackage: Name=" + this.Name + ", MinArgs=" + this.MinimumNumberOfArguments + "]");
        }
    }

    internal static class UserExpressionInvokablePackages
    {
        public static UserExpressionInvokablePackage MysteryPackage()
        {
            // Parser name "M", needs one argument, and resolves to the first entry of the store's
            // GuessMyFunctionGameEquations.
            return new UserExpressionInvokablePackage("Mystery function", "M", 1, delegate (UserExpressionStore store) { return store.GuessMyFunctionGameEquations[0]; }); 
        }
        public static UserExpressionInvokablePackage PackageNamed(string name)
        {
            return CreatePackageNamed(name);
        }

        private static UserExpressionInvokablePackage CreateMatrixPackage(string matrixNameWithoutPrefix)
        {
            // Name is used as given while ParserName is upper-cased, so "a" gives Name "a" and
            // ParserName "MatrixA". CreatePackageNamed upper-cases before calling, so the two
            // agree there.
            return new UserExpressionInvokablePackage(matrixNameWithoutPrefix, "Matrix" + matrixNameWithoutPrefix.ToUpperInvariant(), 0, delegate (UserExpressionStore store) { return store.MatrixNamed(matrixNameWithoutPrefix); });
        }

        private static UserExpressionInvokablePackage CreateYPrimePackage(int oneBasedIndex)
        {
            UserExpressionInvokablePackage retVal = null;
            // Resolves to the derivative with respect to "x" of the y equation at oneBasedIndex -
            // 1; non-positive indexes give null.
            if (oneBasedIndex > 0)
            {
                retVal = new UserExpressionInvokablePackage("y" + oneBasedIndex, "y'" + oneBasedIndex, 1, delegate (UserExpressionStore store) { return UserEquations.Derivative(store.YEquations[oneBasedIndex - 1], store, "x"); });
            }
            return retVal;
        }

        private static UserExpressionInvokablePackage CreateYPrimePackageNamed(string name)
        {
            UserExpressionInvokablePackage retVal = null;
            // A trailing "(" is dropped first, then the text between the leading "y" and the final
            // apostrophe must parse to a positive number. "y2'(" becomes "y2'", then "2", giving
            // Name "y2" and ParserName "y'2". For "y'" the middle text is empty and the result is
            // null.
            name = name.RemoveSuffix("(");
            if (name.StartsWithInvariant("y") && name.EndsWithInvariant("'"))
            {
                int i = name.Substring(1, name.Length - 2).TryParse(-1);
                if (i > 0)
                {
                    retVal = CreateYPrimePackage(i);
                }
            }
            return retVal;
        }

        private static UserExpressionInvokablePackage CreateYPackage(int oneBasedIndex)
        {
            UserExpressionInvokablePackage retVal = null;
            if (oneBasedIndex > 0)
            {
                // The display and parser name for y1 is "y1" here, while the derivative package
                // for y1 uses Name "y1" and ParserName "y'1".
                string name = "y" + oneBasedIndex;
                retVal = new UserExpressionInvokablePackage(name, name, 1, delegate (UserExpressionStore store) { return store.YEquations[oneBasedIndex - 1]; });
            }
            return retVal;
        }

        private static UserExpressionInvokablePackage CreateConstantPackage(int oneBasedIndex)
        {
            UserExpressionInvokablePackage retVal = null;
            // Non-positive indexes fail the assertion and give null, so "k" followed by
            // unparseable digits yields no package.
            if (BoolAdditions.AssertTrue(oneBasedIndex > 0))
            {
                retVal = new UserExpressionInvokablePackage("k" + oneBasedIndex, "k" + oneBasedIndex, 0, delegate (UserExpressionStore store) { return store.Constants[oneBasedIndex - 1]; });
            }
            return retVal;
        }

        private static UserExpressionInvokablePackage CreateImplicitPackage(int oneBasedIndex)
        {
            // Resolves to the implicit equation at oneBasedIndex - 1 and takes at least two
            // arguments.
            return new UserExpressionInvokablePackage("i" + oneBasedIndex, "i" + oneBasedIndex, 2, delegate (UserExpressionStore store) { return store.ImplicitEquations[oneBasedIndex - 1]; });
        }

        private static UserExpressionInvokablePackage CreatePackageNamed(string name)
        {
            // Any apostrophe anywhere routes the name to the derivative parser, so a name like
            // "k1'" goes there and comes back null because it does not start with "y".
            if (name.ContainsInvariant("'"))
            {
                return CreateYPrimePackageNamed(name);
            }
            char[] numChars = ("0123456789").ToCharArray();
            // Splits the name at its first digit. For "Y3(" the digit is at 1; the suffix "3("
            // loses its "(" and parses to 3, and the prefix "Y", lower-cased to "y", picks the y
            // branch.
            int indOfDigit = name.IndexOfAny(numChars);
            int indexPart = -1;
            UserExpressionInvokablePackage retVal = null;
            if (indOfDigit >= 0)
            {
                // A suffix that does not parse, such as "3a", leaves indexPart at -1, which both
                // numbered builders below turn into null.
                int? tindexPart = Zenmerio.Common.Maths.IntAdditions.TryParseQ(name.Substring(indOfDigit).RemoveSuffix("("));
                if (tindexPart != null)
                {
                    indexPart = (int)tindexPart;
                } else
                {
                    indexPart = -1;
                }
            } else
            {
                // With no digit the whole name is the prefix, so plain "y" reaches
                // CreateYPackage(-1) and returns null.
                indOfDigit = name.Length;
            }
            string namePart = name.Substring(0, indOfDigit);
            namePart = namePart.ToLowerInvariant();
            switch (namePart)
            {
                case "y":
                    retVal = CreateYPackage(indexPart);
                    break;
                case "k":
                    // Plain "k" is excluded here, so it yields null without reaching the assertion
                    // in CreateConstantPackage.
                    if (name != "k")
                    {
                        retVal = CreateConstantPackage(indexPart);
                    }
                    break;
                default:
                    string matrix = "Matrix";
                    // Matches "Matrix" case-insensitively followed by exactly one character, so
                    // "matrixb" gives the package for "B" while "MatrixAB" gives null.
                    if (name.StartsWithInvariantIgnoreCase(matrix) && (name.Length == matrix.Length + 1))
                    {
                        retVal = CreateMatrixPackage(name.Substring(matrix.Length).ToUpperInvariant());
                    }
                    break;
            }
            return retVal;
        }
    }
}
