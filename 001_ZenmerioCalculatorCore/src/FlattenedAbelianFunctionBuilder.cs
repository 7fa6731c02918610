/*
 * Abstract builder that turns an abelian function model back into a single wrapper; subclasses
 * supply the rebuilding.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core
{
    internal abstract class FlattenedAbelianFunctionBuilder
    {
        public abstract IWrapper WrapperFromAbelianFunctionModel(AbelianFunctionModel rebuildMe);
    }
}
