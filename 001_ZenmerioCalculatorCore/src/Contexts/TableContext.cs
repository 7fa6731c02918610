using System.Collections.Generic;
using System.Text;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Root of the Table tab: a header row and one row per input value of the table settings, with
    /// one cell for each y equation that is on and valid. "Options" opens the table settings.
    /// </summary>
    public class TableContext : WindowModelListScreenContext, ICopyText
    {
        public TableContext(IGetWindowModel window)
            : base(window)
        {
            _SetupNotifications();
        }

        private void _SetupNotifications()
        {
            // A settings change or a reload of the stores changes the inputs or the equations.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.DidChangeTableSettings, () => this.ReloadWhenPossible());
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.CacheReloadKey, () => this.ReloadWhenPossible());
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TableContextStatics.GetTitleBarInfo();
        }

        private List<UserEquation> GetEquations()
        {
            return this.GetExpressionStoreViaWM().YEquations;
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var settings = this.GetTableSettingsViaWM();
            return TableListViewModelFactory.GetAutoModeRowsForModel(null, this, settings, GetEquations(), this);
        }

        /// <summary>
        /// The equations may have changed on the Equations tab while this screen was away.
        /// </summary>
        public override void OnResume()
        {
            ForceMajorReloadNextResume();
            base.OnResume();
        }

        public override void RightButtonPressed()
        {
            var settingsContext = new TableSettingsContext(this);
            this.Push(settingsContext);
        }

        /// <summary>
        /// The whole table as tab-separated lines: the input column, then one column per equation
        /// that is on, valid and evaluable, as the rows show them.
        /// </summary>
        public string CopyText()
        {
            var settings = this.GetTableSettingsViaWM();
            var values = settings.XValues;
            var equations = GetEquations();
            var lines = new List<StringBuilder>();
            var header = new StringBuilder(equations.Count > 0 ? equations[0].VariableNames[0] : "x");
            lines.Add(header);
            foreach (var x in values)
            {
                lines.Add(new StringBuilder(x.DisplayStringWithCurrentSettings(this)));
            }
            foreach (var equation in equations)
            {
                if (!equation.IsOnAndValid())
                {
                    continue;
                }
                using (var parameter = EvaluationParameters.NonChecking())
                {
                    var function = equation.Function(this, parameter, true);
                    if (function == null)
                    {
                        continue;
                    }
                    header.Append('\t').Append(equation.FullDisplayName());
                    for (int i = 0; i < values.Count; i++)
                    {
                        lines[i + 1].Append('\t').Append(function(values[i]).DisplayStringWithCurrentSettings(this));
                    }
                }
            }
            var result = new StringBuilder();
            foreach (var line in lines)
            {
                result.Append(line).Append('\n');
            }
            return result.ToString();
        }
    }
}
