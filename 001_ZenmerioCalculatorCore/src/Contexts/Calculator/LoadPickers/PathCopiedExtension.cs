using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics.ListView;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Contexts.Calculator.LoadPickers
{
}
