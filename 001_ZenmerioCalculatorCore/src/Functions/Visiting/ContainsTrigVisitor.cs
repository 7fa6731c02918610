/*
 * Searches for trigonometry by looking up each atomic function by name and asking whether it
 * contains trig.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class ContainsTrigVisitor : SearchingVisitor
    {

        public override bool HandleAtomicFunction(string functionName)
        {
            var f = FunctionLookups.FunctionNamed(functionName);
            return f.ContainsTrig();
        }
    }
}
