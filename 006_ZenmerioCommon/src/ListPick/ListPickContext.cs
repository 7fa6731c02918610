/*
 * Single-choice list screen. It builds one detail row per entry of a ListPickModel. When a row is
 * selected, it stores that position into the model's GenericProperty and marks itself as popping
 * before the base selection handling runs. On resume it asks for a full reload. It uses the
 * list-pick minimum row height and places its bar at the bottom.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using System.Collections.Generic;

namespace Zenmerio.Common.ListPick
{
    public class ListPickContext : ActionListScreenContext
    {
        public ListPickModel ListPickModel { get; set; }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var model = this.ListPickModel;
            List<IListItem> answer = new List<IListItem>();
            // Count includes every entry of the model, hidden or not.
            var count = model.Count;
            var getText = model.Value;
            var hideFunction = model.HideFunction;
            for (int i = 0; i < count; ++i)
            {
                // Each row is built from the model and its index.
                var item = ListItems.ListPickDetail(model, i);
                answer.Add(item);
            }
            return answer;
        }

        public override LinearMeasure GetMinimumRowHeight()
        {
            return ListViewModels.ListPickMinimumRowHeight;
        }
        public override void SelectItem(IListItem selectedItem, int position, object data = null)
        {
            // Set before base.SelectItem runs, so the base handling already sees the screen as
            // popping.
            this.IsPopping = true;
            // The position is written through GenericProperty, whose setter maps it through the
            // model's hide function before the caller's setter receives it.
            this.ListPickModel.GenericProperty.Value = position;
            base.SelectItem(selectedItem, position, data);
        }

        public ListPickContext(ListPickModel lpModel)
        {
            this.ListPickModel = lpModel;
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            // Asks for a full reload every time this screen resumes.
            return ReloadType.Full;
        }
        public override bool Reload()
        {
            return base.Reload();
        }


        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return BarPositioningStrategies.Bottom;
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return this.ListPickModel.GetTitleBarInfo();
        }
    }
}
