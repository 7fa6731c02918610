/*
 * Public class with no members, so it carries no state or behaviour.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public class FunctionNames
    {}
}
