/*
 * Registry of strategies that turn numeric text into IWrapper values, together with their abstract
 * base. The public strategies are built with Chained from private single-purpose ones. Each has an
 * encoding string, so a strategy can be stored by name and found again through Decode. The list
 * Decode searches is built lazily on first lookup. An extension method lets a strategy parse an
 * ANTLR parse-tree node by its text.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime.Tree;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser.NumericalStrategies;

namespace Zenmerio.Calculator.Core.Expressions.Parser {
    // The existence of Antlr here suggests the need for refactoring
    internal class NumericalWrapperStrategies {
        private static List<NumericalWrapperStrategy> _AllPublicStrategies { get; set; }

        /// <summary>
        /// The encoding passed here is the name Decode later matches against.
        /// </summary>
        public static NumericalWrapperStrategy Chained(string encoding, params NumericalWrapperStrategy[] children) {
            return new ChainedNumericalWrapperStrategy(encoding, children);
        }

        /// <summary>
        /// The private strategies are left out of the public list, so Decode can never return them.
        /// </summary>
        private static NumericalWrapperStrategy ScientificNotationToDouble { get; } =
new NumericalWrapperStrategyScientificNotationToDouble();

        private static NumericalWrapperStrategy BigIntOnly { get; } = new NumericalWrapperStrategyBigInt();

        private static NumericalWrapperStrategy DecimalToBigFractionOnly { get; } = new NumericalWrapperStrategyDecimalToBigFractionOnly();

        public static NumericalWrapperStrategy DoubleAndComplex { get; } = new NumericalWrapperStrategyDoubleAndComplex();

        /// <summary>
        /// Chained under the encoding "BigInt" from the scientific-notation, big-integer and
        /// double/complex strategies, in that order.
        /// </summary>
        public static NumericalWrapperStrategy BigIntExceptExponentialNotation { get; } = Chained("BigInt",
        ScientificNotationToDouble,
        BigIntOnly,
        DoubleAndComplex
        );

        /// <summary>
        /// Chained under the encoding "DecimalToBigFraction"; unlike the BigInt chain it has no
        /// scientific-notation step.
        /// </summary>
        public static NumericalWrapperStrategy DecimalToBigFraction { get; } = Chained("DecimalToBigFraction",
        BigIntOnly,
        DecimalToBigFractionOnly,
        DoubleAndComplex
        );

        public static void CreateStrategyList() {
            _AllPublicStrategies = new List<NumericalWrapperStrategy>() {
        DoubleAndComplex,
        BigIntExceptExponentialNotation,
        DecimalToBigFraction
      };
        }

        /// <summary>
        /// Static property initializers run in textual order, so this must stay below
        /// BigIntExceptExponentialNotation; placed earlier, it would capture null.
        /// </summary>
        public static NumericalWrapperStrategy Deserialization { get; } = BigIntExceptExponentialNotation;

        /// <summary>
        /// Built on the first call; later calls return the same list.
        /// </summary>
        public static List<NumericalWrapperStrategy> GetAllPublicStrategies() {
            if (_AllPublicStrategies == null) {
                CreateStrategyList();
            }
            return _AllPublicStrategies;
        }

        /// <summary>
        /// Returns null for an unknown encoding, and the first match in list order otherwise. For
        /// example, "BigInt" yields BigIntExceptExponentialNotation.
        /// </summary>
        public static NumericalWrapperStrategy Decode(string encoding) {
            return GetAllPublicStrategies().FirstOrDefault(strat => strat.GetEncoding() == encoding);
        }
    }

    // Note: all children must have unique encodings
    /// <summary>
    /// A strategy for parsing a string representing a number to an IWrapper.
    /// </summary> 
    public abstract class NumericalWrapperStrategy : IGetEncoding {
        protected NumericalWrapperStrategy() {
        }

        public abstract IWrapper Parse(string text); //Would ideally return an IEmptyWrapper
        /// <summary>
        /// Decode compares this value by string equality, which is why encodings must differ.
        /// </summary>
        public abstract string GetEncoding();
    }

    internal static class NumericalWrapperStrategyAdditions {
        /// <summary>
        /// GetText concatenates the text of the whole subtree, so a multi-token number node is
        /// parsed as a single string.
        /// </summary>
        public static IWrapper Parse(this NumericalWrapperStrategy strat, IParseTree node) {
            string text = node.GetText();
            return strat.Parse(text);
        }
    }
}
