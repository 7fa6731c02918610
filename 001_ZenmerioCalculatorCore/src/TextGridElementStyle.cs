/*
 * Two styles a text grid element can take, one for statistics data and one for matrices. As a
 * plain enum, Stats is 0, so a style left at its default value is Stats.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ListView;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core
{
	public enum TextGridElementStyle
	{
        Stats, Matrix
    }
}
