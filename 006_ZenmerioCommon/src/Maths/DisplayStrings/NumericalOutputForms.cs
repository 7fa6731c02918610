/*
 * Holds one shared instance of each numerical output form. AllOutputForms fixes an order that
 * doubles as an integer encoding, and FromInt and FromNumericalOutputForm convert between a form
 * and its position in that list. Callers get the same instances every time.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class NumericalOutputForms
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static NumericalOutputForm _Decimal = new DecimalNumericalOutputForm();
        public static NumericalOutputForm Decimal
        {
            get { return _Decimal; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static NumericalOutputForm _Fraction = new FractionNumericalOutputForm();
        public static NumericalOutputForm Fraction
        {
            get { return _Fraction; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static NumericalOutputForm _MixedNumber = new MixedNumberNumericalOutputForm();
        public static NumericalOutputForm MixedNumber
        {
            get { return _MixedNumber; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static NumericalOutputForm _DegreesMinutesSeconds = new DegreesMinutesSecondsNumericalOutputForm();
        public static NumericalOutputForm DegreesMinutesSeconds
        {
            get { return _DegreesMinutesSeconds; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static NumericalOutputForm _String = new StringOutputForm();
        public static NumericalOutputForm String
        {
            get { return _String; }
        }
        
        /// <summary>
        /// Static field initializers run in textual order, so the five properties read here are
        /// already set; moving this field above them would fill the list with nulls. The list
        /// itself is handed out, so adding or reordering entries changes every form's number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static List<NumericalOutputForm> _AllOutputForms = new List<NumericalOutputForm>() { Decimal, Fraction, MixedNumber, DegreesMinutesSeconds, String };
        public static List<NumericalOutputForm> AllOutputForms
        {
            get { return _AllOutputForms; }
        }

        /// <summary>
        /// Positions follow the list: Decimal 0, Fraction 1, MixedNumber 2, DegreesMinutesSeconds
        /// 3, String 4. Out-of-range numbers are left to SafeEntry.
        /// </summary>
        public static NumericalOutputForm FromInt(int n)
        {
            List<NumericalOutputForm> allOutputForms = AllOutputForms; // Local variable for performance
            NumericalOutputForm result = allOutputForms.SafeEntry(n);
            return result;
        }

        /// <summary>
        /// The inverse of FromInt: DegreesMinutesSeconds gives 3, and a form not found in the list
        /// gives -1.
        /// </summary>
        public static int FromNumericalOutputForm(NumericalOutputForm form)
        {
            List<NumericalOutputForm> allOutputForms = AllOutputForms; // Local variable for performance
            int result = allOutputForms.IndexOf(form);
            return result;
        }
    }
}
