/*
 * Named categories of wrapper values, used for readable type names. Each kind is a subclass
 * returning a fixed name, and WrapperTypes holds one shared instance of each. Plurals default to
 * the name plus "s". MatrixWrapperType and VectorWrapperType derive from ListWrapperType, and
 * ComplexWrapperType and RealWrapperType from ScalarWrapperType, so is-checks against a base type
 * also match these subtypes.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public abstract class WrapperType : IGetName
    {
        public abstract string GetName();

        /// <summary>
        /// For example, "complex number" becomes "complex numbers". Only MatrixWrapperType replaces
        /// this rule.
        /// </summary>
        public virtual string GetPluralName()
        {
            return GetName() + "s";
        }
    }

    // ReSharper disable constant_string_capitalization
    internal static class WrapperTypes
    {
        /// <summary>
        /// Each property is initialised once, so repeated reads return the same instance.
        /// </summary>
        public static WrapperType BigInteger { get; } = new BigIntegerWrapperType();
        public static WrapperType Boolean { get; } = new BooleanWrapperType();
        public static WrapperType Complex { get; } = new ComplexWrapperType();
        public static WrapperType Error { get; } = new ErrorWrapperType();
        public static WrapperType Fraction { get; } = new FractionWrapperType();
        public static WrapperType Function { get; } = new FunctionWrapperType();
        public static WrapperType List { get; } = new ListWrapperType();
        public static WrapperType Matrix { get; } = new MatrixWrapperType();
        public static WrapperType NaN { get; } = new NaNWrapperType();
        public static WrapperType Null { get; } = new NullWrapperType();
        public static WrapperType Real { get; } = new RealWrapperType();
        public static WrapperType SigFigReal { get; } = new SigFigDoubleWrapperType();
        public static WrapperType String { get; } = new StringWrapperType();
        public static WrapperType UnivariateDistribution { get; } = new UnivariateDistributionWrapperType();
        public static WrapperType Variable { get; } = new VariableWrapperType();
        public static WrapperType Vector { get; } = new VectorWrapperType();
    }

    internal class BigIntegerWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "integer";
        }
    }

    internal class BooleanWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "boolean";
        }
    }

    internal class ComplexWrapperType : ScalarWrapperType
    {
        public override string GetName()
        {
            return "complex number";
        }
    }

    internal class ErrorWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "error";
        }
    }

    internal class FractionWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "fraction";
        }
    }
    
    internal class FunctionWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "function";
        }
    }

    internal class ListWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "list";
        }
    }

    /// <summary>
    /// Derives from ListWrapperType, so a test for ListWrapperType also matches matrices.
    /// </summary>
    internal class MatrixWrapperType : ListWrapperType
    {
        public override string GetName()
        {
            return "matrix";
        }

        /// <summary>
        /// The default rule would give "matrixs".
        /// </summary>
        public override string GetPluralName()
        {
            return "matrices";
        }
    }

    internal class NaNWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "undefined";
        }
    }

    internal class NullWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "null";
        }
    }

    internal class RealWrapperType : ScalarWrapperType
    {
        public override string GetName()
        {
            return "real number";
        }
    }

    /// <summary>
    /// Has no members of its own. It only groups the complex and real types as scalars for type
    /// tests.
    /// </summary>
    internal abstract class ScalarWrapperType : WrapperType
    {
    }

    internal class SigFigDoubleWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "Sig fig real number";
        }
    }

    internal class StringWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "string";
        }
    }

    internal class UnivariateDistributionWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "univariate distribution";
        }
    }

    internal class VariableWrapperType : WrapperType
    {
        public override string GetName()
        {
            return "Variable";
        }
    }

    /// <summary>
    /// Like MatrixWrapperType, it derives from ListWrapperType, so list type tests also match
    /// vectors, while its plural keeps the default "vectors".
    /// </summary>
    internal class VectorWrapperType : ListWrapperType
    {
        public override string GetName()
        {
            return "vector";
        }
    }
}
