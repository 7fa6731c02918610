using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using System.Collections.Generic;
using CommonDebug = Zenmerio.Common.Debugging.CommonDebug;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Calculator.Core.Appshaus;
using Zenmerio.Common.Analysis;
using Zenmerio.Calculator.Core.Parsing;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Files;
using Newtonsoft.Json;
using Zenmerio.Common.WebInterface;
using Zenmerio.Calculator.Core.Compatibility;
using Zenmerio.Common.Serialization;
using Zenmerio.Calculator.Core.SharedUI;
using Zenmerio.Common.Synchronization;
using Zenmerio.Common.Relationships;
using Zenmerio.Common.Graphics.Bars;
#if BUILDING_FOR_XAMARIN_IOS || BUILDING_FOR_XAMARIN_ANDROID
using Zenmerio.Common.Graphics.Android_iOS;
#endif
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.ListView.Selectable;
using Zenmerio.Common.Jatex;
using System.Numerics;
using Zenmerio.Common.Arithmetic;
using Newtonsoft.Json.Serialization;
using Zenmerio.Calculator.Core.Arithmetic;
using Antlr4.Runtime;
using Zenmerio.Calculator.Core.Debugging;
#if BUILDING_FOR_XAMARIN_ANDROID
using Zenmerio.Common.Graphics.Android;
#endif
using Zenmerio.Common.Analytics;
using Zenmerio.Calculator.Core.Contexts.Testing;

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
