/*
 * Maps each EquationsTabMode value to the text and symbol data the equations tab needs. A mode can
 * be parsed back from its enum name, and each mode answers whether it graphs y against x, which
 * titles and left button label it shows, and which variable and function names its expressions
 * use. The class holds no state, and each lookup builds a new list, so callers may change what
 * they get back. The variable and function name lookups throw NotImplementedException for a mode
 * without a case, while the title and button lookups fall back to a placeholder or null.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core
{
    public static class EquationsTabModeAdditions
    {
        /// <summary>
        /// Compares the string with each enum name exactly and case-sensitively. For example,
        /// "Polar" gives Polar, but "polar", null or an unknown name gives null.
        /// </summary>
        public static EquationsTabMode? FromString(string modeString)
        {
            foreach (EquationsTabMode mode in Enum.GetValues(typeof(EquationsTabMode)))
            {
                string valueString = mode.ToString();
                if (modeString == valueString)
                {
                    return mode;
                }
            }
            return null;
        }

        /// <summary>
        /// If this mode graphs the function y = f(x), return true. Otherwise, return false.
        /// </summary>
        public static bool GraphsYAsAFunctionOfX(this EquationsTabMode type)
        {
            // Guess_My_Function_Game counts as y = f(x) together with Function, matching the x
            // variable and y name these two modes share below.
            switch (type)
            {
                case EquationsTabMode.Function:
                case EquationsTabMode.Guess_My_Function_Game:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The first title is the long form, and some modes add a shorter second one. For example,
        /// Polar gives "Polar Equations" then "Polar", while Function gives only "Functions". Modes
        /// without a case get the single entry "Needs title".
        /// </summary>
        public static IEnumerable<string> GetListContextTitles(this EquationsTabMode mode)
        {
            IEnumerable<string> result;
            switch (mode)
            {
                case EquationsTabMode.Function:
                    result = new List<string>(){"Functions"};
                    break;
                case EquationsTabMode.Parametric:
                    result = new List<string>(){"Parametric Equations", "Parametric"};
                    break;
                case EquationsTabMode.Polar:
                    result = new List<string>(){"Polar Equations", "Polar"};
                    break;
                case EquationsTabMode.Guess_My_Function_Game:
                    result = new List<string>(){"Mystery Function", "Mystery"};
                    break;
                case EquationsTabMode.Inequality:
                    result = new List<string>(){"Inequalities"};
                    break;
                case EquationsTabMode.Implicit_Function:
                    result = new List<string>(){"Implicit Functions", "Implicit"};
                    break;
                case EquationsTabMode.Stats:
                    result = new List<string>(){"Stats Context Title"};
                    break;
                case EquationsTabMode.Constants:
                    result = new List<string>(){"My Constants", "Constants"};
                    break;
                default:
                    result = new List<string>(){"Needs title"};
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only the guessing game mode has a label, "options". Every other mode returns null, so
        /// callers must handle a missing title.
        /// </summary>
        public static string GetLeftButtonTitle(this EquationsTabMode mode)
        {
            string result;
            switch (mode)
            {
                case EquationsTabMode.Guess_My_Function_Game:
                    result = "options";
                    break;
                default:
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists the independent variables of the mode: none for Constants, x for functions, t for
        /// parametric, x and y for implicit and inequality, and θ for polar. Stats, or any mode
        /// without a case, throws.
        /// </summary>
        public static List<string> GetVariableNames(this EquationsTabMode type)
        {
            switch (type)
            {
                case EquationsTabMode.Constants:
                    return new List<string>();
                case EquationsTabMode.Function:
                case EquationsTabMode.Guess_My_Function_Game:
                    return new List<string>(){"x"};
                case EquationsTabMode.Parametric:
                    return new List<string>(){"t"};
                case EquationsTabMode.Implicit_Function:
                case EquationsTabMode.Inequality:
                    return new List<string>(){"x", "y"};
                case EquationsTabMode.Polar:
                    return new List<string>(){"θ"};
                default:
                    throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Parametric returns two names, x and y, which both go with the single t from
        /// GetVariableNames. Stats, or any other mode without a case, throws
        /// NotImplementedException.
        /// </summary>
        public static List<string> GetFunctionNames(this EquationsTabMode mode)
        {
             switch (mode)
             {
                 case EquationsTabMode.Constants:
                     return new List<string>() { "k" };
                 case EquationsTabMode.Function:
                 case EquationsTabMode.Guess_My_Function_Game:
                     return new List<string>() { "y" };
                 case EquationsTabMode.Parametric:
                     return new List<string>() { "x", "y" };
                 case EquationsTabMode.Implicit_Function:
                     return new List<string>() { "f" };
                 case EquationsTabMode.Inequality:
                     return new List<string>() { "i" };
                 case EquationsTabMode.Polar:
                     return new List<string>() { "r" };
                 default:
                     throw new NotImplementedException();
             }
        }
    }
}
