/*
 * Holds one shared instance of each equations tab mode and maps them to and from strings and list
 * indices. The ordered list of modes is built lazily and cached, and a second cached list drops
 * modes that need complex numbers. Index conversion uses the list for the current version, pro or
 * free, so the same index can name different modes in the two versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Model
{
    static class EquationsTabModes
    {
        public static EquationsTabMode Function{get;}=new FunctionMode();
        public static EquationsTabMode Parametric{get;}=new ParametricMode();
        public static EquationsTabMode ImplicitFunctions{get;}=new ImplicitFunctionMode();
        public static EquationsTabMode GuessMyFunctionGame{get;}=new Functions.GuessMyFunctionGameMode();
        public static EquationsTabMode Inequalities{get;}=new InequalityMode();
        public static EquationsTabMode ComplexParametric{get;}=new ComplexParametricMode();
        public static EquationsTabMode MyConstants{get;}=new MyConstantsMode();
        public static EquationsTabMode Stats{get;}=new StatsMode();
        public static EquationsTabMode Polar{get;}=new PolarMode();
        
        static List<EquationsTabMode> _AllModes{get;set;}
        
        /// <summary>
        /// Clears only the cached full list; _FreeVersionModes keeps what it already holds.
        /// </summary>
        static void Reset()
        {
            _AllModes=null;
        }
        
        public static List<EquationsTabMode> AllModes
        {
            get
            {
                if(_AllModes==null)
                {
                    // This order sets the indices that FromInt and ToInt use; for example index 1
                    // is Polar in the pro version. MyConstants is not in the list.
                    _AllModes=new List<EquationsTabMode>{Function,Polar,Parametric,ImplicitFunctions,Inequalities,ComplexParametric,GuessMyFunctionGame,Stats};
                }
                return _AllModes;
            }
        }
        
        static List<EquationsTabMode> _FreeVersionModes{get;set;}
        public static List<EquationsTabMode> FreeVersionModes
        {
            get
            {
                if(_FreeVersionModes==null)
                {
                    var all=EquationsTabModes.AllModes;
                    // Filters the full list and keeps its order, so the free indices shift
                    // wherever a mode is removed.
                    _FreeVersionModes=all.Where(
                        (mode) => !mode.RequiresComplexNumbers()
                    ).ToList();
                }
                return _FreeVersionModes;
            }
        }
        
        public static List<EquationsTabMode> AllModesCurrentVersion
        {
            get
            {
                Boolean isPro=CalculatorAppType.IsProCalculator();
                var modes = isPro ? AllModes : FreeVersionModes;
                return modes;
            }
        }
        
        /// <summary>
        /// The loop does not stop on a match, so the last mode with an equal encoding wins, and
        /// null is returned if none match.
        /// </summary>
        public static EquationsTabMode FromString(String s)
        {
            var all=EquationsTabModes.AllModes;
            EquationsTabMode found=null;
            foreach(var mode in all)
            {
                string enc=mode.GetEncoding();
                if(s==enc)
                {
                    found=mode;
                }
            }
            return found;
        }

        /// <summary>
        /// Out-of-range input falls back to Function; in the pro version with eight modes,
        /// FromInt(8) and FromInt(-1) both give Function.
        /// </summary>
        public static EquationsTabMode FromInt(int i)
        {
            var mode=EquationsTabModes.Function;
            var all=EquationsTabModes.AllModesCurrentVersion;
            if(i>=0 && i<all.Count)
            {
                mode=all[i];
            }
            return mode;
		}

		/// <summary>
		/// Extension method; List.IndexOf returns -1 for a mode that is not in the current
		/// version's list.
		/// </summary>
		public static int ToInt(this EquationsTabMode mode)
		{
			var all=EquationsTabModes.AllModesCurrentVersion;
            var i=all.IndexOf(mode);
            return i;
		}
    }
}
