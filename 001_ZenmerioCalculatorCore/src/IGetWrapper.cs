/*
 * Assembly-internal contract for returning an IWrapper from an implementing object.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    interface IGetWrapper
    {
        IWrapper GetWrapper();
    }
}
