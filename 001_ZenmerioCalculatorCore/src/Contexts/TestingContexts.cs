using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using System.Collections.Generic;
using CommonDebug = Zenmerio.Common.Debugging.CommonDebug;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Calculator.Core.Graphics;
using Newtonsoft.Json;
using Zenmerio.Common.Graphics.Bars;
#if BUILDING_FOR_XAMARIN_IOS || BUILDING_FOR_XAMARIN_ANDROID
using Zenmerio.Common.Graphics.Android_iOS;
#endif
using Zenmerio.Common.Graphics.ListView;
using System.Numerics;
using Newtonsoft.Json.Serialization;
using Antlr4.Runtime;
using Zenmerio.Calculator.Core.Debugging;
#if BUILDING_FOR_XAMARIN_ANDROID
using Zenmerio.Common.Graphics.Android;
using Zenmerio.Common.Graphics.Tabs;
#endif

namespace Zenmerio.Calculator.Core.Contexts
{
    abstract class TestTab : Tab
    {
        public override TabType TabType => TabType.DeveloperMode;
    }

    class SimpleTestTab : TestTab
    {
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new SimpleTestScreenContext();
        }
    }


    class AddNativeChildTestTab : TestTab
    {
        public override string DisplayString => "Add child";
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new AddNativeChildTestContext();
        }
    }

    class AddNativeTreeTestTab : TestTab
    {
        public override string DisplayString => "Add tree";
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new AddNativeTreeTestContext();
        }
    }

    class AdTestTab : TestTab
    {
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new AdTestContext();
        }

        public override string DisplayString => "Ad";
    }

    class DrawingTestTab : TestTab
    {
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new TestDrawingScreenContext(mc as IGetWindowModel);
        }

        public override string DisplayString => "Drawing";
    }

    class GestureTestTab : TestTab
    {
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new TestTapGestureScreenContext();
        }

        public override string DisplayString => "Gestures";
    }

    class InvalidationTestTab : TestTab
    {
        public override string DisplayString => "Invalidation";

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new InvalidationTestScreenContext();
        }
    }

    class LifecycleLoggingTab : TestTab
    {
        public override string DisplayString => "Context Lifecycle";

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new LifecycleLoggingScreenContext();
        }

    }

    class ListTestTab : TestTab
    {
        public bool ScrollList { get; set; }
        public ListTestTab(bool scrollList)
        {
            ScrollList = scrollList;
        }

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            var scroll = ScrollList;
            return new ExperienceTestListScreenContext(mc, scroll);
        }

        public override string DisplayString
        {
            get
            {
                return ScrollList ? "ScrollList" : "List";
            }
        }
    }

    class OccasionalsTestTab : TestTab
    {
        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new OccasionalsListScreenContext();
        }

        public override string DisplayString => "Occasionals";
    }

    class StabilityTestTab : TestTab
    {
        public override string DisplayString => "Stability";

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc)
        {
            return new StabilityTestScreenContext();
        }
    }
}
