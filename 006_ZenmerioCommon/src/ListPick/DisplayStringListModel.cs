/*
 * Holds a titled list of row models, each stored as a function that produces it, and returns the
 * row for an index. An index out of range gets a text row showing a default string instead. All
 * three constructors lead into the first one: strings become TextWithHint models, and fixed models
 * are wrapped in functions that return them. The sequence stays as given until the first indexed
 * access copies it into a list. Count, however, enumerates the stored sequence on every call.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.ListPick
{
    /// <summary>
    /// This is the "generic class" part of ListPickModel.
    /// It is the soup of the presentation of the list, given
    /// an accessor for individual strings and the total count.
    /// Customization is done mainly with delegates, so this ends up
    /// being a pretty rigid class. This is necessary because of issues with generic variance.
    /// </summary>
    public class DisplayStringListModel : IGetText
    {
        public string GetText()
        {
            return this.Title;
        }
        /// <summary>
        /// Built once on first access and then reused, so changes made to ___DrawerModels after
        /// that point are not seen by indexed lookups.
        /// </summary>
        protected List<Func<IDrawerModel>> _DrawerModels
        {
            get
            {
                if (this.__DrawerModels == null)
                {
                    this.__DrawerModels = this.___DrawerModels.ToList();
                }
                return this.__DrawerModels;
            }
        }

        private List<Func<Common.Graphics.IDrawerModel>> __DrawerModels { get; set; }
        internal DisplayStringListModel(string title, IEnumerable<Func<Common.Graphics.IDrawerModel>> drawerModels, string defaultDisplayString = null)
        {
            this.Title = title;

            this.___DrawerModels = drawerModels;

            // Without a default, the fallback names the runtime type; for a ListPickModel instance
            // it becomes "Unknown ListPickModel".
            if (defaultDisplayString == null)
            {
                string type = this.GetType().Name;
                defaultDisplayString = "Unknown " + type;
            }
            this.DefaultDisplayString = defaultDisplayString;
        }

        /// <summary>
        /// Each model is wrapped in a function that returns that same instance on every call.
        /// </summary>
        internal DisplayStringListModel(string title, IEnumerable<IDrawerModel> drawerModels, string defaultDisplayString = null)
            : this(title, drawerModels.Select(dm => new Func<IDrawerModel>(() => dm)), defaultDisplayString)
        {
        }


        /// <summary>
        /// Each string becomes a TextWithHint row model.
        /// </summary>
        public DisplayStringListModel(string title, List<string> displayStrings, string defaultDisplayString = null)
            : this(title, displayStrings.Select(ds => new TextWithHint(ds)), defaultDisplayString)
        {
        }

        public string Title { get; set; }
        internal IEnumerable<Func<Common.Graphics.IDrawerModel>> ___DrawerModels { get; set; }

        public string DefaultDisplayString { get; set; }


        public int Count
        {
            get
            {
                // Enumerates ___DrawerModels rather than the cached list.
                return this.___DrawerModels.Count();
            }
        }

        internal virtual IDrawerModel GetDisplayString(int index)
        {
            var _drawerModels = this._DrawerModels;
            var count = this.Count;
            IDrawerModel answer;
            // An index of -1, or one equal to Count, yields a fresh default text row instead of
            // throwing.
            if (index < 0 || index >= count)
            {
                answer = new TextWithHint(this.DefaultDisplayString);
            }
            else
            {
                // The function runs on every lookup. For the string and fixed-model constructors,
                // it returns the same object each time once the list is cached.
                answer = _drawerModels[index]();
            }
            return answer;
        }
        public TitleBarInfo GetTitleBarInfo()
        {
            var title = this.Title;
            return TitleBarInfos.FromTitles(title);
        }
    }
}
