/*
 * Vector shapes: plain, row or column. Plain is 0, so a VectorType left at its default value is a
 * plain vector.
 */
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Graphics;
using System;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core
{
	public enum VectorType
	{
	    Plain,
        Row,
        Column
	}
}
