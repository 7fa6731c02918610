/*
 * Pick-list model that adds a BitArray to the base display strings; the constructor passes
 * everything else to DisplayStringListModel unchanged.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListPick
{
    public class ListMultiPickModel : DisplayStringListModel
    {
        public ListMultiPickModel(BitArray bitArray, string title, List<string> displayStrings, string defaultDisplayString = null)
            : base(title, displayStrings, defaultDisplayString)
        {
            BitArray = bitArray;
        }

        public BitArray BitArray { get; set; }
    }
}
