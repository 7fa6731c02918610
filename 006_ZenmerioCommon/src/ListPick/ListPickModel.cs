/*
 * Builds single-choice list models and maps between backend indices (positions in the full list)
 * and visible indices (positions once hidden entries are left out). The factories feed into one
 * another: integers become strings, strings become TextWithHint models, models become functions,
 * and those reach the internal constructor. The constructor wraps the caller's int getter and
 * setter in a GenericProperty that speaks visible indices. Reading converts backend to visible;
 * writing converts visible to backend. GetCurrentElementModel converts the visible value back to a
 * backend index, clamped, to fetch the selected entry's drawer model.
 */
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.ListPick
{
    public static class ListPickModels
    {
        /// <summary>
        /// parentRightFactory becomes SummaryElementFactory and drillDownFactory becomes
        /// DetailedElementFactory; when null, they default to FamilyDrawers.Simple and
        /// FamilyDrawers.Default.
        /// </summary>
        public static ListPickModel FromDrawerModelFunctions(
            Func<int> getter,
            Action<int> setter,
            string title,
            IEnumerable<Func<IDrawerModel>> drawerModelGetters,
            string defaultDisplayString = null,
            Func<int, bool> hide = null,
            FamilyDrawer parentRightFactory = null,
            FamilyDrawer drillDownFactory = null)
        {
            return new ListPickModel(getter, setter, title, drawerModelGetters, defaultDisplayString, hide, parentRightFactory, drillDownFactory);
        }
        public static ListPickModel FromDrawerModels(
            Func<int> getter,
            Action<int> setter,
            string title,
            IEnumerable<IDrawerModel> displayStrings,
            string defaultDisplayString = null,
            Func<int, bool> hide = null,
            FamilyDrawer parentRightFactory = null,
            FamilyDrawer drillDownFactory = null)
        {
            // Each model is wrapped in a function that returns that same instance.
            var drawerModelGetters = displayStrings.Select(dm =>
                new Func<IDrawerModel>(() => dm)
                );
            return FromDrawerModelFunctions(getter, setter, title, drawerModelGetters, defaultDisplayString, hide, parentRightFactory, drillDownFactory);

        }
        public static ListPickModel FromStrings(Func<int> getter, Action<int> setter, string title, IEnumerable<string> displayStrings, string defaultDisplayString = null, Func<int, bool> hide = null, FamilyDrawer factory = null)
        {
            var drillDownTexts = displayStrings.Select(s => new TextWithHint(s));

            // The single factory argument lands in the parentRightFactory slot, so it sets the
            // summary drawer and leaves the drill-down drawer at its default.
            return FromDrawerModels(getter, setter, title, drillDownTexts, defaultDisplayString, hide, factory);
        }
        public static ListPickModel FromIntegers(Func<int> getter, Action<int> setter, string title, int min, int max, string defaultDisplayString = null, Func<int, bool> hide = null)
        {
            // The getter and setter still exchange list indices, not the integers shown in the
            // rows.
            List<string> myList = ListAdditions.IntegerStringList(min, max);
            return FromStrings(getter, setter, title, myList, defaultDisplayString, hide);
        }

        public static ListPickModel YesNoBoolean(Func<bool> getter, Action<bool> setter, string title)
        {
            List<string> yesNoStringList = new List<string> { "Yes", "No" };

            // "Yes" is index 0 and "No" is index 1, so true reads as 0.
            int Getter() => getter() ? 0 : 1;
            // Index 0 maps back to true and any other index maps to false.
            void Setter(int i) => setter(i != 0 ? false : true);

            return FromStrings(Getter, Setter, title, yesNoStringList);
        }
    }

    public class ListPickModel : DisplayStringListModel
    {
        internal FamilyDrawer DetailedElementFactory { get; set; }
        internal FamilyDrawer SummaryElementFactory { get; set; }


        public GenericProperty<int> GenericProperty { get; set; }


        /// <summary>
        /// This increases the index to account for hiding.
        /// </summary>
        public static int IncreaseIndexToAccountForHiding(int visibleIndex, Func<int, bool> hideFunction)
        {
            // Walks backend positions and counts the ones not hidden, stopping at the
            // visibleIndex-th unhidden one. With position 1 hidden, visibleIndex 1 goes 0
            // (visible), 1 (hidden), 2 (visible) and returns 2. The hide function has to report
            // false for at least visibleIndex+1 positions, or the loop does not finish.
            int backendPosition = -1;
            int i = -1;
            while (i < visibleIndex)
            {
                backendPosition++;
                if (!hideFunction(backendPosition))
                {
                    ++i;
                }
            }
            // A negative visibleIndex skips the loop and leaves -1, which is raised to 0.
            return Math.Max(backendPosition, 0);
        }
        public static int DecreaseIndexToAccountForHiding(int backEndIndex, Func<int, bool> hideFunction)
        {
            // Counts the unhidden positions below backEndIndex. With position 1 hidden, backend 2
            // gives 1. A hidden backEndIndex maps to the visible index of the next shown entry,
            // and zero or negative input gives 0.
            int answer = 0;
            for (int i = 0; i < backEndIndex; ++i)
            {
                if (!hideFunction(i))
                {
                    answer++;
                }
            }
            return answer;
        }

        /// <summary>
        /// In hiding, index refers to the underlying index, i.e. the one that would be displayed if
        /// nothing were hidden.
        /// </summary>
        internal ListPickModel(Func<int> getter, Action<int> setter, string title, IEnumerable<Func<IDrawerModel>> drawerModels, string defaultDisplayString = null, Func<int, bool> hide = null, FamilyDrawer parentRightFactory = null, FamilyDrawer drillDownFactory = null)
             : base(title, drawerModels, defaultDisplayString)
        {
            // With no hide function nothing is hidden, and both mappings return non-negative
            // indices unchanged.
            Func<int, bool> myHide = hide ?? ((n) => false);

            this.HideFunction = myHide;
            this.SummaryElementFactory = parentRightFactory ?? FamilyDrawers.Simple;
            this.DetailedElementFactory = drillDownFactory ?? FamilyDrawers.Default;


            // The setter receives a visible index and translates it to a backend index before
            // calling the caller's setter.
            void trueSetter(int n)
            {
                var newN = IncreaseIndexToAccountForHiding(n, myHide);
                setter(newN);
            }
            // Reads translate the caller's backend index into a visible index, so
            // GenericProperty.Value is always in visible terms.
            this.GenericProperty = new GenericProperty<int>(() => DecreaseIndexToAccountForHiding(getter(), myHide), trueSetter);
        }

        public Func<int, bool> HideFunction { get; set; }


        /// <summary>
        /// Visible index of the current choice, not the backend index.
        /// </summary>
        public int Value
        {
            get { return this.GenericProperty.Value; }
        }


        internal IDrawerModel GetCurrentElementModel()
        {
            // Converts the visible value back to a backend index, so the lookup uses the full,
            // unhidden list.
            var index = IncreaseIndexToAccountForHiding(this.Value, this.HideFunction);
            var modelFunctions = this._DrawerModels;
            // Clamped to the list, so with 5 entries an index of 7 becomes 4. Unlike
            // GetDisplayString, there is no default-text fallback.
            index = index.RestrictToRange(0, modelFunctions.Count - 1);
            return modelFunctions[index]();
        }
    }
}
