using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.FileSystem;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Gestures.MouseWheel;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Buttons;
using Zenmerio.Common.Graphics.Keyboard;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.ListView.SearchBar;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Testing;
using Zenmerio.Common.CommandLine;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Style of the reference screen: a library entry or a download that is offered.
    /// </summary>
    public enum AboutReferenceContextStyle
    {
        Library, PotentialDownload
    }
}
