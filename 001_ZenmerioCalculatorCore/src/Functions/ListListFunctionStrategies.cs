/*
 * Pairs two lists element by element for a binary function. The Each strategy requires equal
 * lengths and builds a new list of F2 results. The checked variant first requires both lists to
 * report the same wrapper type, then hands off to the shared Each strategy.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Functions
{
    internal class ListListStrategyEach : ListListStrategy
    {
        public override IWrapper F(UnwrappingFunction function, ListWrapper list1, ListWrapper list2)
        {
            int n1 = list1.Count;
            int n2 = list2.Count;

            // Lengths must match exactly. Two empty lists give an empty result, and any difference
            // gives an error naming the function and both lists.
            if (n1 == n2)
            {
                var ret = new ListWrapper();

                for (int i = 0; i < n1; i++)
                {
                    IWrapper element1 = list1[i];
                    IWrapper element2 = list2[i];
                    var result = function.F2(element1, element2);
                    // Each result is cloned before it is stored in the new list.
                    var cloned = result.CloneIWrapper();
                    ret.Add(cloned);
                }

                return ret;
            }

            return new ErrorWrapper(ErrorMessages.ListMismatchVerb(function, list1, list2));
        }
    }

    /// <summary>
    /// First checks that the lists are the same type, then calls regular ListList function.
    /// </summary>
    internal class ListListStrategyEachWithCheck : ListListStrategy
    {
        public override IWrapper F(UnwrappingFunction function, ListWrapper list1, ListWrapper list2)
        {
            var firstType = list1.GetWrapperType(true);
            var secondType = list2.GetWrapperType(true);

            if (firstType == secondType)
            {
                // Matching types do not guarantee equal lengths, so the delegated strategy still
                // checks them.
                return ListListStrategies.Each.F(function, list1, list2);
            }

            return new ErrorWrapper(ErrorMessages.WrongTypes(function, list1, list2));
        }
    }
}
