/*
 * String list model with a BitArray in which bit i holds whether row i is checked, read and
 * written by ListMultiPickContext.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zenmerio.Common.ListPick
{
    public class ListMultiPickModel : DisplayStringListModel
    {
        public BitArray BitArray { get; set; }

        public ListMultiPickModel(BitArray bitArray, string title, List<string> displayStrings, string defaultDisplayString = null)
            : base(title, displayStrings, defaultDisplayString)
        {
            this.BitArray = bitArray;
        }
    }
}
