/*
 * Builds a list screen that starts with ten text rows. Its right title button reloads the list by
 * editing the existing rows and inserting a new one. The model is built from GetRowsForModel, and
 * the UseScrollList flag is copied onto it after every create or update.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestListReloadingScreenContext : ListScreenContext
    {
        public TestListReloadingScreenContext(bool useScrollList)
        {
            UseScrollList = useScrollList;
        }

        public bool UseScrollList { get; set; }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            // Yields rows "starter row 0" through "starter row 9".
            for (var i = 0; i < NDummyRows; i++)
            {
                yield return ListItems.Text("starter row " + i);
            }
        }

        public override void AfterCreateOrUpdateModel(IListViewModel model)
        {
            // Runs after every create or update, so changing UseScrollList takes effect the next
            // time the model is built.
            model.UseScrollElement = UseScrollList;
        }

        private const int NDummyRows = 10;

        /// <summary>
        /// Starts at 0 and is incremented before use, so the first reload inserts "from reload 1".
        /// </summary>
        private int _NReloads;

        public override bool Reload()
        {
            _NReloads++;
            var model = GetListViewModel();
            // The explicit loop type casts every item, so each item in the model must be a
            // DrawerModelListItem or the cast throws.
            foreach (DrawerModelListItem item in model)
            {
                if (item.GetDrawerModel() is TextElementModel textElementModel)
                {
                    // The suffix accumulates on each reload. After two reloads the first starter
                    // row reads "starter row 0!!", and the row inserted on the first reload reads
                    // "from reload 1!".
                    textElementModel.Text += "!";
                }
            }

            var newRow = ListItems.Text("from reload " + _NReloads);
            // Inserting at index 0 puts the newest reload row at the top, above the earlier ones.
            model.Insert(0, newRow);
            // One list-cells invalidation after both edits covers the text changes and the insert.
            model.Invalidate(InvalidationType.ListCells);
            return true;
        }

        public override void RightButtonPressed()
        {
            Reload();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var scrollStr = UseScrollList ? "ScrollList reloading" : "List reloading";
            return TitleBarInfos.FromTitles(scrollStr, "Reload");
        }
    }
}
