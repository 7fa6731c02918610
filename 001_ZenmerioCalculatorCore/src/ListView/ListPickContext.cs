/*
 * Screen context for choosing one option from a ListPickModel. The section model is built from the
 * ListPickModel with this context attached. Picking a row writes the row's position into the
 * model's generic property before the base selection handling runs. The title bar comes from the
 * model, and the screen reloads fully on resume.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListPick;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ListPickContext : AbstractListScreenContext
    {
        public ListPickContext(ListPickModel lpModel)
        {
            ListPickModel = lpModel;
        }

        public ListPickModel ListPickModel { get; set; }


        public override IEnumerable<IListItem> GetRowsForModel()
        {
            CommonDebug.InvalidOperationBreakpoint();
            throw new NotImplementedException();
        }

        public override ListViewSectionModel CreateModel()
        {
            var listPickModel = ListPickModel;
            var theModel = ListViewModelStatics.ListPickDetailSectionModel(listPickModel, this);
            return theModel;
        }

        public override void SelectItem(IListItem selectedItem, int position, object data = null)
        {
            var listPickModel = ListPickModel;
            var genProp = listPickModel.GenericProperty;
            // The row position is stored directly as the property value, so reordering the options
            // changes what each stored number means. The value is already set by the time
            // base.SelectItem runs.
            genProp.Value = position;
            base.SelectItem(selectedItem, position, data);
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.ListPickDetail;
        }

        public override ReloadType GetReloadTypeOnResume()
        {
            return ReloadType.Full;
        }

        public override bool CanHaveAd()
        {
            return true;
        }

        public override TitleBarInfo GetTitleBarInfo()
        {
            var listPickModel = ListPickModel;
            var result = listPickModel.GetTitleBarInfo();
            return result;
        }
    }
}
