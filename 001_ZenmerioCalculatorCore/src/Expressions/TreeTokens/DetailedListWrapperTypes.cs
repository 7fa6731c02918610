/*
 * Pairs a list wrapper's type with its nested dimensions to produce a readable shape description.
 * FromListWrapper reads both from a ListWrapper. DetailedDescription treats null dimensions as a
 * jagged list and otherwise names the shape by how many dimensions there are.
 */
using System.Linq;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class DetailedListWrapperType
    {
        public DetailedListWrapperType(WrapperType wrapperType, System.Collections.Generic.IEnumerable<int> dimensions)
        {
            WrapperType = wrapperType;
            Dimensions = dimensions;
        }

        public WrapperType WrapperType { get; set; }
        public System.Collections.Generic.IEnumerable<int> Dimensions { get; set; }

        public string DetailedDescription()
        {
            var d = Dimensions;
            if (d == null)
            {
                return "jagged list";
            }
            // Materialised once so that Count and the indexing below don't enumerate Dimensions
            // again.
            var list = d.ToList();
            int c = list.Count;
            switch (c)
            {
                case 0:
                    return "empty list";
                case 1:
                    return $"vector of length {list[0]}";
                // For example, dimensions [2, 3] give "2 x 3 matrix" and [5] gives "vector of
                // length 5".
                case 2:
                    return $"{list[0]} x {list[1]} matrix";
                // Three or more dimensions are joined with " x ", so [2, 3, 4] gives "2 x 3 x 4
                // nested list".
                default:
                    var dimString = list.ToCommaSeparatedList(i => i.ToString(), " x ");
                    return $"{dimString} nested list";
            }
        }
    }

    internal static class DetailedListWrapperTypes
    {
        public static DetailedListWrapperType FromListWrapper(ListWrapper list)
        {
            var wrapperType = list.GetWrapperType();
            var dimensions = list.GetNestedListDimensions();
            return new DetailedListWrapperType(wrapperType, dimensions);
        }
    }
}
