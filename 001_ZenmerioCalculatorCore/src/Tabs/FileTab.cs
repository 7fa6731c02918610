/*
 * Defines a File tab whose root screen is a FileContext built from the calculator window and the
 * tab's SeesBeyondDefaultFolder flag. The flag is read when the root screen is built, so changing
 * the settable property later affects only screens created afterwards.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    public class FileTab : GenericCalculatorTab
    {
        public FileTab(bool seesBeyondDefaultFolder) {
            SeesBeyondDefaultFolder = seesBeyondDefaultFolder;
        }

        public bool SeesBeyondDefaultFolder { get; set; }

        public override TabType TabType => TabType.File;

        public override IScreenContext CreateRootCalculatorContext(CalculatorWindowContext window) {
            var b = SeesBeyondDefaultFolder;
            return new FileContext(window, b);
        }

        public override string DisplayString => "File";
    }
}
