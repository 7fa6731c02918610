/*
 * String identifiers for the calculator's keys and the two history arrows, held as constants so
 * they can be compared and switched on. Because they are const, C# copies each value into every
 * caller at compile time. A changed value therefore reaches only code recompiled against it.
 * Member names and string values do not always match in form, so search by value as well as by
 * name.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public static class ButtonNames
    {
        public const string Up = "key_up";
        public const string Down = "key_down";
        public const string Left = "key_left";
        public const string Right = "key_right";
        public const string Delete = "key_del";
        public const string Next = "key_next";
        public const string Previous = "key_previous";
        /// <summary>
        /// MatrixPrefix ("key_Matrix") and MatrixFunctions ("key_matrix") differ only in the case
        /// of one letter, so lookups must be case-sensitive to tell them apart.
        /// </summary>
        public const string MatrixPrefix = "key_Matrix";
        public const string Digit0 = "key_0";
        public const string Digit1 = "key_1";
        public const string Digit2 = "key_2";
        public const string Digit3 = "key_3";
        public const string Digit4 = "key_4";
        public const string Digit5 = "key_5";
        public const string Digit6 = "key_6";
        public const string Digit7 = "key_7";
        public const string Digit8 = "key_8";
        public const string Digit9 = "key_9";
        public const string DecimalPoint = "key_dot";
        public const string DotI = "key_dotI";
        public const string Size = "key_size";
        public const string Func = "key_func";
        public const string MatrixFunctions = "key_matrix";
        public const string MatrixList = "key_matrixList";
        public const string Units = "key_units";
        public const string Trig = "key_trig";
        public const string Constants = "key_cnst";
        /// <summary>
        /// The two history entries are the only ones without the key_ prefix.
        /// </summary>
        public const string HistoryLeft = "history_left";
        public const string HistoryRight = "history_right";
        public const string Pi = "key_pi";
        public const string Clear = "key_clr";
        public const string Add = "key_add";
        public const string Subtract = "key_subtract";
        public const string Multiply = "key_multiply";
        public const string Divide = "key_divide";
        public const string Power = "key_power";
        public const string Calculator = "key_calc";
        public const string Solve = "key_solve";
        public const string SolveCloseParen = "key_solveCloseParen";
        public const string Save = "key_save";
        public const string OpenParen = "key_openParen";
        public const string CloseParen = "key_closeParen";
        public const string EqualButton = "key_equal";
        public const string EqualCloseParen = "key_equalCloseParen";
        /// <summary>
        /// eE and e are distinct keys whose values differ by the trailing E. EDef is a third,
        /// separate key.
        /// </summary>
        public const string eE = "key_eE";
        public const string e = "key_e";
        public const string I = "key_i";
        public const string Sqrt = "key_sqrt";
        /// <summary>
        /// NotAKey uses the same key_ format as the others, so it is an ordinary non-empty string,
        /// not null.
        /// </summary>
        public const string NotAKey = "key_not_a_key";
        public const string TPi = "key_tPi";
        public const string T = "key_t";
        public const string Theta = "key_theta";
        public const string XPi = "key_xPi";
        public const string ThetaPi = "key_thetaPi";
        public const string X = "key_x";
        public const string Y = "key_y";
        public const string OK = "key_ok";
        public const string Cancel = "key_cancel";
        public const string EDef = "key_eDef";
        public const string AddSubtract = "key_addSubtract";
        public const string LessThan = "key_lessThan";
        public const string GreaterThan = "key_greaterThan";
        /// <summary>
        /// These two shorten their values to key_lEq and key_gEq, while LessThan and GreaterThan
        /// spell theirs out.
        /// </summary>
        public const string LessThanOrEqualTo = "key_lEq";
        public const string GreaterThanOrEqualTo = "key_gEq";
        public const string More = "key_more";
        public const string Less = "key_less";
        public const string Ddx = "key_ddx";
    }
}
