using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.LibraryFunctions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Functions.UserFunctions;
using System;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Buttons;
using Zenmerio.Common.Maths.StringMangling;
using Zenmerio.Common.Maths.Numbers.Ordering;
using Zenmerio.Calculator.Core.Maths.ErrorCalculation;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.CommandLine;
using Zenmerio.Common.CommandLine.CommandMakers;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Maths.Calculus;
using Zenmerio.Calculator.Core.Expressions.Parser.Constitutor;
using Attribute = Zenmerio.Common.Attributes.Attribute;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Vector orientation; Plain has no row or column form.
	/// </summary>
	public enum VectorType
	{
	    Plain,
        Row,
        Column
	}
}
