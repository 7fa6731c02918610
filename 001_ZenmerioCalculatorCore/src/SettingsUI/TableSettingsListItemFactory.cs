/*
 * Builds the table settings rows, each bound to a TableSettings instance through getter and setter
 * lambdas. There is a mode chooser and two double-valued rows for the start value and the step of
 * x.
 */
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public static class TableSettingsListItemFactory
    {
        public static IListItem ModeRow( TableSettings ts )
        {
            var values = TableSettings.GetTableSettingsModeNames();

            // The chosen index is cast straight to TableSettingsMode, so GetTableSettingsModeNames
            // must list names in the enum's numeric order.
            var listPickModel = new ListPickModel(
                () => (int) ts.Mode,
                ( int n ) => { ts.Mode = (TableSettings.TableSettingsMode) n; },
                "Mode",
                values
                );

            var result = new KeyValueSettingsListItem( listPickModel );
            
            return result;
        }

        public static IListItem StartXRow( TableSettings ts )
        {
            var result = new DoubleSettingsListItem(
                () => ts.StartX,
                ( double x ) => { ts.StartX = x; },
                "Initial x", 5
                );
            return result;
        }

        public static IListItem DXRow( TableSettings ts )
        {
            var result = new DoubleSettingsListItem(
                () => ts.DX,
                ( double x ) => { ts.DX = x; },
                "Delta x", 5
                );
            return result;
        }

    }
}
