/*
 * Internal screen-context flag recording whether a path was copied, read with PathCopied and
 * written with SetPathCopied.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Actions;

namespace Zenmerio.Calculator.Core.Contexts.LoadSave
{
	internal interface IPathCopied : IScreenContext
    {
        bool PathCopied();
        void SetPathCopied(bool value);
    }
}
