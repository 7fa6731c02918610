/*
 * Sort ranks for wrappers. Compared by their values 0, 1 and 2, constants come before variables,
 * and variables come before functions.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Functions;
using System.Numerics;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core
{
	public enum WrapperSortOrder
	{
		Constant, Variable, Function
	}
}
