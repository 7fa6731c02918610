/*
 * Maps indices to display strings for a titled pick list, returning a default string for indices
 * outside the list.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListPick
{
    public class DisplayStringListModel
    {
        public DisplayStringListModel(string title,
            List<string> displayStrings, string defaultDisplayString = null)
        {
            Title = title;

            DisplayStrings = displayStrings;

            // When no default is given, one is built from the runtime type name, so a
            // ListMultiPickModel gets "Unknown ListMultiPickModel".
            if(defaultDisplayString == null)
            {
                var type = this.GetType();
                var typeName = type.Name;
                defaultDisplayString = "Unknown " + typeName;
            }

            DefaultDisplayString = defaultDisplayString;
        }
        public string Title { get; set; }

        protected List<string> DisplayStrings { get; set; }

        public string DefaultDisplayString { get; set; }

        public int Count
        {
            get
            {
                var displayStrings = DisplayStrings;
                var count = displayStrings.Count;
                return count;
            }
        }

        /// <summary>
        /// Indices below 0, or at or past Count, give DefaultDisplayString. With three strings,
        /// index 3 or -1 returns the default and index 2 returns the last string.
        /// </summary>
        public virtual string GetDisplayString(int index)
        {
            var displayStrings = DisplayStrings;
            var count = Count;

            string result;

            if (index < 0 || index >= count)
            {
                result = DefaultDisplayString;
            }
            else
            {
                result = displayStrings[index];
            }

            return result;
        }


        /// <summary>
        /// Builds a title-only bar with no spawn action and no metrics action.
        /// </summary>
        public TitleBarInfo GetTitleBarInfo()
        {
            var title = Title;
            TitleBarInfo result = new TitleBarInfo(title: title, spawnAction: null, metricsAction: null);
            return result;
            
        }
    }
}
