/*
 * Shows a multi-pick list whose section model and title both come from the ListMultiPickModel
 * passed in. CreateModel is replaced, so building the model does not go through GetRowsForModel.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class ListMultiPickContext : AbstractListScreenContext
    {
        public ListMultiPickContext(ListMultiPickModel model)
        {
            ListMultiPickModel = model;
        }

        public ListMultiPickModel ListMultiPickModel { get; set; }

        /// <summary>
        /// Not expected to be reached, since CreateModel here does not use it; it breaks into the
        /// debugger and throws InvalidOperationException.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            CommonDebug.InvalidOperationBreakpoint();
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Skips the base row pipeline, including CreateModel's call to AfterCreateOrUpdateModel,
        /// and lets the pick model build the section model with this context passed in.
        /// </summary>
        public override ListViewSectionModel CreateModel()
        {
            var model = ListMultiPickModel;
            var result = model.BitArrayMultiPickListViewSectionModel(this);
            return result;
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.ListPickDetail;
        }

        public override TitleBarInfo GetTitleBarInfo()
        {
            var model = ListMultiPickModel;
            var result = model.GetTitleBarInfo();
            return result;
        }
    }
}
