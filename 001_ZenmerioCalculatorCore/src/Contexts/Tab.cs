/*
 * Base for the app's tabs. Subclasses supply a TabType and a root screen context and may override
 * the title, ad and label defaults. Icon names derive from DisplayString: the default "Untitled
 * Tab" gives "untitled_tab", a prefix of "TabBarIcons.untitled_tab" and a path of
 * "TabBarIcons.untitled_tab.png".
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    using System;

    using Zenmerio.Common.Debugging;

    public abstract class Tab
    {
        protected Tab()
        {
        }

        public abstract TabType TabType { get; }

        public abstract IScreenContext GetRootContext(MainContext mc);

        public virtual bool CanHaveAd => true;

        public virtual bool WantsTitle => true;

        public virtual string DisplayString => "Untitled Tab";

        protected virtual string BitmapFilename => this.BitmapNameCore + ".png";

        public virtual string BitmapNameCore => this.DisplayString.ToLowerInvariant().Replace(" ", "_");

        public virtual string BitmapPathPrefix => "TabBarIcons." + this.BitmapNameCore;

        public virtual string BitmapPath => "TabBarIcons." + this.BitmapFilename;
    }
}
