/*
 * Two keyboard layouts, one with small keys and one with large keys. As a plain enum, SmallKeys is
 * 0 and LargeKeys is 1, so a default KeyboardMode is SmallKeys. Values stored or serialized as
 * numbers map back by that order.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Contexts.TriangleSolver;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Tabs;
using System.Numerics;
using Antlr4.Runtime;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.ReferenceResources;
using MathNet.Numerics.Distributions;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core
{
    public enum KeyboardMode
    {
		/// <summary>
		/// Adding a member anywhere but the end shifts these underlying numbers.
		/// </summary>
		SmallKeys, LargeKeys
    }
}
