/*
 * Two styles for an about or reference context. One is for entries already in the library, and the
 * other is for entries offered as a potential download.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Contexts
{
    public enum AboutReferenceContextStyle
    {
        Library, PotentialDownload
    }
}
