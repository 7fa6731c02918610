/*
 * Chooses which keyboard layout text to load for each calculator mode and screen width. Each
 * KeyboardGroup subclass maps a KeyboardWidth to one of the KeyboardStreamReaders properties, and
 * KeyboardGroups keeps one shared instance per subclass. Groups that switch on all three widths
 * throw BreakingException for any other width value, while the others fall back to a default
 * layout. IsSettableInPortrait is true unless a group overrides it.
 */
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.IO;

namespace Zenmerio.Calculator.Core.Keyboard
{
    /// <summary>
    /// GetKeyboard returns a reader that the group does not keep, so closing it is up to the
    /// caller.
    /// </summary>
    public abstract class KeyboardGroup
    {
        public abstract StreamReader GetKeyboard(KeyboardWidth width);
        /// <summary>
        /// The default for groups that do not override it; AskModeTable, TriangleSolver and
        /// PolynomialInput return false.
        /// </summary>
        public virtual bool IsSettableInPortrait()
        {
            return true;
        }
    }

    #region KeyboardGroups
    /// <summary>
    /// Ignores the width and always returns the same layout; it cannot be set in portrait.
    /// </summary>
    public class AskModeTable : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            return KeyboardStreamReaders.AskModeTable;
        }
        public override bool IsSettableInPortrait()
        {
            return false;
        }
    }
    /// <summary>
    /// Thin, Medium and Wide each get their own layout; any other value falls through the switch to
    /// the throw.
    /// </summary>
    public class Calculator : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.Calculator;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.CalculatorMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.CalculatorWide;
            }
            // Reached only for a width that matches none of the three cases.
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Thin and Medium share one layout and only Wide gets its own; other values throw.
    /// </summary>
    public class CalculatorCalculus : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin:
                case KeyboardWidth.Medium:
                    return KeyboardStreamReaders.CalculatorCalculus;
                case KeyboardWidth.Wide:
                    return KeyboardStreamReaders.CalculatorCalculusWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// The same three-way mapping as Calculator, using the CalculatorMatrix layouts.
    /// </summary>
    public class CalculatorMatrix : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.CalculatorMatrix;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.CalculatorMatrixMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.CalculatorMatrixWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Constant, ConstantMedium and ConstantWide for Thin, Medium and Wide; other values throw.
    /// </summary>
    public class Constant : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.Constant;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.ConstantMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.ConstantWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// One layout for every width, so it never throws.
    /// </summary>
    public class Converter : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            return KeyboardStreamReaders.Converter;
        }
    }
    /// <summary>
    /// Equation layouts per width; values outside the three cases throw.
    /// </summary>
    public class Equation : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.Equation;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.EquationMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.EquationWide;
            }        
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Polar-equation layouts per width, with the same throwing fallback.
    /// </summary>
    public class EquationPolar : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.EquationPolar;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.EquationPolarMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.EquationPolarWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Parametric-equation layouts per width, with the same throwing fallback.
    /// </summary>
    public class EquationParametric : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.EquationParametric;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.EquationParametricMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.EquationParametricWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// XY-equation layouts per width, with the same throwing fallback.
    /// </summary>
    public class EquationXY : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.EquationXY;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.EquationXYMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.EquationXYWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Inequality layouts per width, with the same throwing fallback.
    /// </summary>
    public class Inequality : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch(width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.Inequality;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.InequalityMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.InequalityWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// MatrixEntry layouts per width, with the same throwing fallback.
    /// </summary>
    public class MatrixEntry : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch (width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.MatrixEntry;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.MatrixEntryMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.MatrixEntryWide;
            }
            throw new BreakingException();
        }
    }
    /// <summary>
    /// Like Converter, this ignores the width and returns one layout.
    /// </summary>
    public class ModalNumber : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            return KeyboardStreamReaders.ModalNumber;
        }
    }
    /// <summary>
    /// Not settable in portrait. Wide is checked first, so it wins over the app type; otherwise the
    /// stand-alone layout is used only when AppEnvironment.AppType is set and asks for it, and a
    /// null app type gets the plain layout.
    /// </summary>
    public class TriangleSolver : KeyboardGroup
    {
		public override bool IsSettableInPortrait()
		{
			return false;
		}
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            AppType type = AppEnvironment.AppType;
			if(width == KeyboardWidth.Wide)
            {
                return KeyboardStreamReaders.TriangleSolverWide;
            }
            else if(type != null && type.WantsStandAloneSolverKeyboard())
            {
                return KeyboardStreamReaders.TriangleSolverStandAlone;
            }
            else
            {
                return KeyboardStreamReaders.TriangleSolver;
            }
        }
    }
	/// <summary>
	/// Wide has its own layout; Thin, Medium and any other value share the plain one, so nothing is
	/// thrown. Not settable in portrait.
	/// </summary>
	public class PolynomialInput : KeyboardGroup
	{
		public override bool IsSettableInPortrait()
		{
			return false;
		}
		public override StreamReader GetKeyboard(KeyboardWidth width)
        {
			if(width == KeyboardWidth.Wide)
			{
            	return KeyboardStreamReaders.PolynomialInputWide;
			}
			else
			{
				return KeyboardStreamReaders.PolynomialInput;
			}
        }
	}
    /// <summary>
    /// Stats layouts for Thin, Medium and Wide; other values throw.
    /// </summary>
    public class Stats : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
            switch (width)
            {
                case KeyboardWidth.Thin: return KeyboardStreamReaders.Stats;
                case KeyboardWidth.Medium: return KeyboardStreamReaders.StatsMedium;
                case KeyboardWidth.Wide: return KeyboardStreamReaders.StatsWide;
            }
            throw new BreakingException();
        }
    }
	/// <summary>
	/// Only Wide differs; every other width value gets the plain layout rather than an exception.
	/// </summary>
	public class SystemOfEquations : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
			if(width == KeyboardWidth.Wide)
            {
                return KeyboardStreamReaders.SystemOfEquationsWide;
            }
            else
            {
                return KeyboardStreamReaders.SystemOfEquations;
            }
        }
    }
	/// <summary>
	/// Mirrors SystemOfEquations, using the More layouts.
	/// </summary>
	public class SystemOfEquationsMore : KeyboardGroup
    {
        public override StreamReader GetKeyboard(KeyboardWidth width)
        {
			if(width == KeyboardWidth.Wide)
            {
                return KeyboardStreamReaders.SystemOfEquationsMoreWide;
            }
            else
            {
                return KeyboardStreamReaders.SystemOfEquationsMore;
            }
        }
    }
    /// <summary>
    /// Each instance is built once when this class is first used and is then shared; the groups
    /// have no fields, so sharing carries no state between callers.
    /// </summary>
    public static class KeyboardGroups
    {
        public static KeyboardGroup AskModeTable { get; } = new AskModeTable();
        public static KeyboardGroup Calculator { get; } = new Calculator();
        public static KeyboardGroup CalculatorCalculus { get; } = new CalculatorCalculus();
        public static KeyboardGroup CalculatorMatrix { get; } = new CalculatorMatrix();
        public static KeyboardGroup Constant { get; } = new Constant();
        public static KeyboardGroup Converter { get; } = new Converter();
        public static KeyboardGroup Equation { get; } = new Equation();
        public static KeyboardGroup EquationPolar { get; } = new EquationPolar();
        public static KeyboardGroup EquationParametric { get; } = new EquationParametric();
        public static KeyboardGroup EquationXY { get; } = new EquationXY();
        public static KeyboardGroup Inequality { get; } = new Inequality();
        public static KeyboardGroup MatrixEntry { get; } = new MatrixEntry();
        public static KeyboardGroup ModalNumber { get; } = new ModalNumber();
        public static KeyboardGroup TriangleSolver { get; } = new TriangleSolver();
		public static KeyboardGroup PolynomialInput { get; } = new PolynomialInput();
        public static KeyboardGroup Stats { get; } = new Stats();
        public static KeyboardGroup SystemOfEquations { get; } = new SystemOfEquations();
        public static KeyboardGroup SystemOfEquationsMore { get; } = new SystemOfEquationsMore();
    }
    #endregion
}
