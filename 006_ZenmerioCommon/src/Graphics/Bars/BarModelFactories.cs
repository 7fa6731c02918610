/*
 * Shared bar model factory instances. The empty and title factories are created once, when the
 * type initializes. The toolbar factory is built on first access of MacToolbar, then reused, and
 * gets fixed gradient colors with the bottom darker than the top.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System.Drawing;

    using Common.Tabs;

    public static class BarModelFactories {
        public static BarModelFactory None { get; } = new NoBarModelFactory();
        public static BarModelFactory Title { get; } = new TitleBarModelFactory();
        private static MacToolbarModelFactory _MacToolbar { get; set; } = null;

        public static MacToolbarModelFactory MacToolbar {
            get {
                if (_MacToolbar is null) {
                    _MacToolbar = new MacToolbarModelFactory() {
                        BottomColor = Color.FromArgb(255, 210, 210, 210),
                        TopColor = Color.FromArgb(255, 230, 230, 230),
                    };
                }
                return _MacToolbar;
            }
        }

    }
}
