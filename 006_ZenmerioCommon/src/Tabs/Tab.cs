/*
 * Base tab: subclasses supply the tab type and produce the root screen. The base derives icon
 * resource names from the display string, and stamps each root context with a back label and this
 * tab as parent.
 */
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Common.Contexts;
using System;

namespace Zenmerio.Common.Tabs
{
    public abstract class Tab : IScreenContextParent
    {
        public abstract TabType TabType { get; }

        protected abstract IScreenContext DoGetRootContext(ITabbedWindowContext mc);

        public virtual string DisplayString
        {
            get { return "Untitled Tab"; }
        }

        protected virtual string BitmapFilename
        {
            get { return this.BitmapNameCore + ".png"; }
        }
        public virtual string BitmapNameCore
        {
            // Lower-cased with spaces turned into underscores, so "Untitled Tab" becomes
            // "untitled_tab".
            get { return this.DisplayString.ToLowerInvariant().Replace(" ", "_"); }
        }
        public virtual string BitmapPathPrefix
        {
            get
            {
                string myCoreFilename = this.BitmapNameCore;
                return "TabBarIcons." + myCoreFilename;
            }
        }
        public virtual string BitmapPath
        {
            get
            {
                string myCoreFilename = this.BitmapFilename;
                // Adds the ".png" extension, giving "TabBarIcons.untitled_tab.png";
                // BitmapPathPrefix gives the same name without the extension.
                return "TabBarIcons." + myCoreFilename;
            }
        }
        public virtual IScreenContext GetRootContext(ITabbedWindowContext mc)
        {
            IScreenContext context = this.DoGetRootContext(mc);
            // Runs on every request, so even a reused RootContext gets its back label and parent
            // set again.
            context.SetBackOverride(this.DisplayString);
            context.SetParent(this);
            return context;
        }
    }
}
