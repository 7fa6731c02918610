/*
 * Keeps a settable registry of output forms and the hint texts shown for them. The form properties
 * must be assigned before CreateOutputFormList runs, because it snapshots their current values
 * into AllOutputForms. That call also points AttributeCollection.OutputFormNamed at FromString.
 * Until it has run, FromNumericalOutputForm and FromString throw because the list is null. The
 * drawer-model list is built on first request and reused after that.
 */
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class OutputForms
    {
        public static IGetFunctionName Decimal { get; set; }
        public static IGetFunctionName Identity { get; set; }
        public static IGetFunctionName Fraction { get; set; }
        public static IGetFunctionName SmartFraction { get; set; }
        public static IGetFunctionName MixedNumber { get; set; }
        public static IGetFunctionName DegreesMinutesSeconds { get; set; }
        public static IGetFunctionName String { get; set; }

        public static List<IGetFunctionName> AllOutputForms { get; set; }

        public static void CreateOutputFormList()
        {
            // List order defines the integer codes used by FromInt and FromNumericalOutputForm:
            // Decimal is 0, String is 6 and index 7 holds null. A later reassignment of a form
            // property does not update this list.
            AllOutputForms = new List<IGetFunctionName>() { Decimal, Identity, Fraction, SmartFraction, MixedNumber, DegreesMinutesSeconds, String, null };
            AttributeCollection.OutputFormNamed = FromString;
        }

        public static IGetFunctionName FromInt(int n)
        {
            return AllOutputForms.SafeEntry(n);
        }

        public static int FromNumericalOutputForm(IGetFunctionName form)
        {
            // Gives -1 for a form not in the list. Passing null gives the first null slot, which
            // is 7 when every form has been assigned.
            return AllOutputForms.IndexOf(form);
        }

        public static IGetFunctionName FromString(string name)
        {
            // The null-conditional access lets the null slot be skipped. If names repeat, the
            // first match in list order wins, and an unknown name gives null.
            return AllOutputForms.FirstOrDefault(form => form?.FunctionName == name);
        }

        public static IDrawerModel GetDecimalDrawerModel()
        {
            return new TextWithHint(nameof(Decimal), (string)null);
        }

        public static IDrawerModel GetIdentityDrawerModel()
        {
            return new TextWithHint(nameof(Identity), "1.5 -> 1.5; 3/2 -> 3/2");
        }

        public static IDrawerModel GetSmartIdentityDrawerModel()
        {
            return new TextWithHint("Smart identity", "Plain decimal or fraction inputs display the opposite.");
        }

        public static IDrawerModel ToFractionDrawerModel()
        {
            return new TextWithHint(nameof(Fraction), "1.5 -> 3/2");
        }

        public static IDrawerModel SmartFractionDrawerModel()
        {
            return new TextWithHint("Smart fraction", "plain fraction input displays decimal");
        }

        public static IDrawerModel ToMixedNumberDrawerModel()
        {
            return new TextWithHint("Mixed number", "1.5 -> 1 1/2; 3/2 -> 1 1/2");
        }

        /// <summary>
        /// Holds six entries and does not follow AllOutputForms order. It adds a smart identity
        /// entry and leaves out degrees-minutes-seconds and string, so its indexes match FromInt's
        /// codes only for 0 and 1.
        /// </summary>
        private static List<IDrawerModel> CreateDrawerModelList()
        {
            List<IDrawerModel> list = new List<IDrawerModel>();
            list.Add(GetDecimalDrawerModel());
            list.Add(GetIdentityDrawerModel());
            list.Add(GetSmartIdentityDrawerModel());
            list.Add(ToFractionDrawerModel());
            list.Add(SmartFractionDrawerModel());
            list.Add(ToMixedNumberDrawerModel());
            return list;
        }

        private static List<IDrawerModel> _DrawerModelList { get; set; }

        /// <summary>
        /// Builds the list on the first call and returns the same list object afterwards, so
        /// changes a caller makes to it persist for later callers.
        /// </summary>
        public static List<IDrawerModel> GetDrawerModelList()
        {
            if (_DrawerModelList == null)
            {
                _DrawerModelList = CreateDrawerModelList();
            }

            return _DrawerModelList;
        }
    }
}
