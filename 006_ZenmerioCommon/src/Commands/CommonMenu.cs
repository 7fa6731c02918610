/*
 * Holds a menu title and the item list given at construction.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Commands
{
    public class CommonMenu : ICommonMenu
    {
        //-----------------------------------------------------------------------
        public CommonMenu(AttributedString title, IEnumerable<ICommonMenuItem> children)
        {
            this.Title = title;
            // The predicate keeps only non-null children, so the menu never holds null items.
            this.Items = children.ToSafeList((item) => item != null);
        }

        //-----------------------------------------------------------------------
        private AttributedString Title { get; set; }
        //-----------------------------------------------------------------------
        public List<ICommonMenuItem> Items { get; set; }
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public List<ICommonMenuItem> GetMenuItems()
        {
            // Returns the stored list itself, so changes a caller makes to it show in the menu.
            return this.Items;
        }

        //-----------------------------------------------------------------------
        public AttributedString GetTitle()
        {
            return this.Title;
        }
    }
}
