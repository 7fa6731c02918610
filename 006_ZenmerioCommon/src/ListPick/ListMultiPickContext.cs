/*
 * Turns a ListMultiPickModel into one on/off row per entry. Each row reads and writes the bit of
 * the model's BitArray that has the same index as the row.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenmerio.Common.ListPick
{
    public class ListMultiPickContext : ActionListScreenContext
    {
        public ListMultiPickModel ListMultiPickModel { get; set; }
        public ListMultiPickContext(ListMultiPickModel model)
        {
            this.ListMultiPickModel = model;
        }

        public override IEnumerable<Common.Graphics.ListView.IListItem> GetRowsForModel()
        {
            var model = this.ListMultiPickModel;
            var count = model.Count;
            // The array is captured once, so rows built here keep using it even if model.BitArray
            // is replaced later.
            BitArray arr = model.BitArray;
            var answer = new List<IListItem>();

            for (int i = 0; i < count; ++i)
            {
                var drawerModel = model.GetDisplayString(i);
                // The label leaves room at the row's right for the switch, as the settings rows do.
                if (drawerModel is Zenmerio.Common.Graphics.TextWithHint text)
                    text.ShrinksWidthIfPossible = true;
                // A C# for loop shares one variable across iterations. Without this copy, every
                // closure would see the final value of i.
                int iCopy = i;
                bool getter() => arr.GrowAndGet(iCopy);
                void setter(bool b)
                {
                    arr.GrowAndSet(iCopy, b);
                };
                // Each row pairs its drawer model with closures bound to bit iCopy, so toggling
                // row 2 writes bit 2.
                var item = ListItems.Boolean(getter, setter, drawerModel);
                answer.Add(item);
            }
            return answer;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return this.ListMultiPickModel.GetTitleBarInfo();
        }
    }
}
