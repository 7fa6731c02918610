/*
 * Decides where help appears in the app. The base HelpLocation offers neither a help tab nor a
 * help list item, since both return null. Each subclass overrides exactly one of them: a pushed
 * help screen row for settings, or a help tab. HelpLocations gives the three choices as factory
 * methods.
 */
using Zenmerio.Common.Tabs;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core
{
    public class HelpLocatedOnSettings : HelpLocation
    {
        public override IListItem CreateHelpListItem()
        {
            return ListItems.PushContext("Help", () => new Contexts.CalculatorHelpContext());
        }
    }
    public class HelpLocatedOnTab : HelpLocation
    {
        public override Tab CreateHelpTab()
        {
            return ContextTabs.Help();
        }
    }
    public class HelpLocation
    {
        public virtual Tab CreateHelpTab()
        {
            return null;
        }
        public virtual IListItem CreateHelpListItem()
        {
            return null;
        }
    }
    public static class HelpLocations
    {
        public static HelpLocation None()
        {
            return new HelpLocation();
        }
        public static HelpLocation HelpOnTab()
        {
            return new HelpLocatedOnTab();
        }
        public static HelpLocation HelpOnSettings()
        {
            return new HelpLocatedOnSettings();
        }
    }
}
