/*
 * Opens the text resources that describe keyboard layouts. Each property passes its own name,
 * through nameof, to _Create, which builds a resource name under KeyboardLayouts.LayoutTextFiles
 * and asks CalculatorResourceProvider.Provider for a reader. Nothing is cached, so every get opens
 * a new reader. The KeyboardGroup subclasses pick among these properties by mode and width.
 */
using Zenmerio.Calculator.Resources;
using System;
using Zenmerio.Common.Debugging;
using System.IO;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public static class KeyboardStreamReaders
    {
        /// <summary>
        /// Example: "CalculatorWide" becomes "KeyboardLayouts.LayoutTextFiles.CalculatorWide.txt",
        /// so renaming a property changes which resource it loads.
        /// </summary>
        private static StreamReader _Create(string filename)
        {
            var resourceProvider = CalculatorResourceProvider.Provider;
            string resourceName = "KeyboardLayouts.LayoutTextFiles." + filename + ".txt";
            return resourceProvider.GetResourceReader(resourceName, true, true);
        }

        #region AskModeTable
        /// <summary>
        /// The AskModeTable group returns this for every width.
        /// </summary>
        public static StreamReader AskModeTable
        {
            get
            {
                return _Create(nameof(AskModeTable));
            }
        }
        #endregion

        #region Calculator
        /// <summary>
        /// The Calculator group returns this for Wide.
        /// </summary>
        public static StreamReader CalculatorWide
        {
            get
            {
                return _Create(nameof(CalculatorWide));
            }
        }
        /// <summary>
        /// The Calculator group returns this for Medium.
        /// </summary>
        public static StreamReader CalculatorMedium
        {
            get
            {
                return _Create(nameof(CalculatorMedium));
            }
        }
		/// <summary>
		/// The Calculator group's Thin layout.
		/// </summary>
		public static StreamReader Calculator
        {
            get
            {
                return _Create(nameof(Calculator));
            }
        }
        #endregion
        
        #region CalculatorCalculus
		/// <summary>
		/// CalculatorCalculus returns this for both Thin and Medium.
		/// </summary>
		public static StreamReader CalculatorCalculus
        {
            get
            {
                return _Create(nameof(CalculatorCalculus));
            }
        }
        /// <summary>
        /// CalculatorCalculus returns this only for Wide.
        /// </summary>
        public static StreamReader CalculatorCalculusWide
        {
            get
            {
                return _Create(nameof(CalculatorCalculusWide));
            }
        }
        #endregion

        #region CalculatorMatrix
        /// <summary>
        /// The CalculatorMatrix group's Thin layout; the Medium and Wide variants follow.
        /// </summary>
        public static StreamReader CalculatorMatrix
        {
            get
            {
                return _Create(nameof(CalculatorMatrix));
            }
        }
        public static StreamReader CalculatorMatrixMedium
        {
            get
            {
                return _Create(nameof(CalculatorMatrixMedium));
            }
        }
        public static StreamReader CalculatorMatrixWide
        {
            get
            {
                return _Create(nameof(CalculatorMatrixWide));
            }
        }
        #endregion
    
        #region Constant
		/// <summary>
		/// The Constant group's Thin layout; the Medium and Wide variants follow.
		/// </summary>
		public static StreamReader Constant
		{
			get
			{
				return _Create(nameof(Constant));
			}
		}
		public static StreamReader ConstantMedium
		{
			get
			{
				return _Create(nameof(ConstantMedium));
			}
		}
		public static StreamReader ConstantWide
		{
			get
			{
				return _Create(nameof(ConstantWide));
			}
		}
        #endregion
        
        #region Converter
		/// <summary>
		/// The Converter group returns this for every width.
		/// </summary>
		public static StreamReader Converter
		{
			get
			{
				return _Create(nameof(Converter));
			}
		}
        #endregion
    
        #region Equation
        /// <summary>
        /// The Equation group's Thin layout; the Medium and Wide variants follow.
        /// </summary>
        public static StreamReader Equation
        {
            get
            {
                return _Create(nameof(Equation));
            }
        }
        public static StreamReader EquationMedium
        {
            get
            {
                return _Create(nameof(EquationMedium));
            }
        }
		public static StreamReader EquationWide
        {
            get
            {
                return _Create(nameof(EquationWide));
            }
        }
        #endregion

        #region EquationPolar
		/// <summary>
		/// The EquationPolar group's Thin layout; the Medium and Wide variants follow.
		/// </summary>
		public static StreamReader EquationPolar
        {
            get
            {
                return _Create(nameof(EquationPolar));
            }
        }
        public static StreamReader EquationPolarMedium
        {
            get
            {
                return _Create(nameof(EquationPolarMedium));
            }
        }
		public static StreamReader EquationPolarWide
        {
            get
            {
                return _Create(nameof(EquationPolarWide));
            }
        }
        #endregion

        #region EquationParametric
		/// <summary>
		/// The EquationParametric group's Thin layout; the Medium and Wide variants follow.
		/// </summary>
		public static StreamReader EquationParametric
        {
            get
            {
                return _Create(nameof(EquationParametric));
            }
        }
        public static StreamReader EquationParametricMedium
        {
            get
            {
                return _Create(nameof(EquationParametricMedium));
            }
        }
		public static StreamReader EquationParametricWide
        {
            get
            {
                return _Create(nameof(EquationParametricWide));
            }
        }
        #endregion

        #region EquationXY
        /// <summary>
        /// The EquationXY group's Thin layout; the Medium and Wide variants follow.
        /// </summary>
        public static StreamReader EquationXY
        {
            get
            {
                return _Create(nameof(EquationXY));
            }
        }
        public static StreamReader EquationXYMedium
        {
            get
            {
                return _Create(nameof(EquationXYMedium));
            }
        }
        public static StreamReader EquationXYWide
        {
            get
            {
                return _Create(nameof(EquationXYWide));
            }
        }
        #endregion

        #region Inequality
		/// <summary>
		/// The Inequality group's Thin layout; the Medium and Wide variants follow.
		/// </summary>
		public static StreamReader Inequality
        {
            get
            {
                return _Create(nameof(Inequality));
            }
        }
        public static StreamReader InequalityMedium
        {
            get
            {
                return _Create(nameof(InequalityMedium));
            }
        }
		public static StreamReader InequalityWide
        {
            get
            {
                return _Create(nameof(InequalityWide));
            }
        }
        #endregion

        #region MatrixEntry
		/// <summary>
		/// The MatrixEntry group's Thin layout; the Medium and Wide variants follow.
		/// </summary>
		public static StreamReader MatrixEntry
        {
            get
            {
                return _Create(nameof(MatrixEntry));
            }
        }
        public static StreamReader MatrixEntryMedium
        {
            get
            {
                return _Create(nameof(MatrixEntryMedium));
            }
        }
		public static StreamReader MatrixEntryWide
        {
            get
            {
                return _Create(nameof(MatrixEntryWide));
            }
        }
        #endregion
        
        #region ModalNumber
		/// <summary>
		/// The ModalNumber group returns this for every width.
		/// </summary>
		public static StreamReader ModalNumber
		{
			get
			{
				return _Create(nameof(ModalNumber));
			}
		}
        #endregion
        
        #region PolynomialInput
		/// <summary>
		/// PolynomialInput returns this for every width except Wide.
		/// </summary>
		public static StreamReader PolynomialInput
		{
			get
			{
				return _Create(nameof(PolynomialInput));
			}
		}
		/// <summary>
		/// PolynomialInput returns this only for Wide.
		/// </summary>
		public static StreamReader PolynomialInputWide
		{
			get
			{
				return _Create(nameof(PolynomialInputWide));
			}
		}
        #endregion
        
        #region Stats
        /// <summary>
        /// The Stats group's Thin layout; the Medium and Wide variants follow.
        /// </summary>
        public static StreamReader Stats
        {
            get
            {
                return _Create(nameof(Stats));
            }
        }
        public static StreamReader StatsMedium
        {
            get
            {
                return _Create(nameof(StatsMedium));
            }
        }
        public static StreamReader StatsWide
        {
            get
            {
                return _Create(nameof(StatsWide));
            }
        }
        #endregion
    
        #region SystemOfEquations
        /// <summary>
        /// SystemOfEquations returns this for every width except Wide.
        /// </summary>
        public static StreamReader SystemOfEquations
        {
            get
            {
                return _Create(nameof(SystemOfEquations));
            }
        }
        /// <summary>
        /// SystemOfEquationsMore returns this for every width except Wide.
        /// </summary>
        public static StreamReader SystemOfEquationsMore
        {
            get
            {
                return _Create(nameof(SystemOfEquationsMore));
            }
        }
        /// <summary>
        /// SystemOfEquations returns this only for Wide.
        /// </summary>
        public static StreamReader SystemOfEquationsWide
        {
            get
            {
                return _Create(nameof(SystemOfEquationsWide));
            }
        }
        /// <summary>
        /// SystemOfEquationsMore returns this only for Wide.
        /// </summary>
        public static StreamReader SystemOfEquationsMoreWide
        {
            get
            {
                return _Create(nameof(SystemOfEquationsMoreWide));
            }
        }
        #endregion
    
        #region TriangleSolver
		/// <summary>
		/// TriangleSolver returns this when the width is not Wide and the app type does not ask for
		/// the stand-alone keyboard.
		/// </summary>
		public static StreamReader TriangleSolver
        {
            get
            {
                return _Create(nameof(TriangleSolver));
            }
        }
        /// <summary>
        /// TriangleSolver returns this for Wide whatever the app type.
        /// </summary>
        public static StreamReader TriangleSolverWide
        {
            get
            {
                return _Create(nameof(TriangleSolverWide));
            }
        }
        /// <summary>
        /// TriangleSolver returns this for non-Wide widths when AppEnvironment.AppType is set and
        /// wants the stand-alone keyboard.
        /// </summary>
        public static StreamReader TriangleSolverStandAlone
        {
            get
            {
                return _Create(nameof(TriangleSolverStandAlone));
            }
        }
        #endregion
    }
}
