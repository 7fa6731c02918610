using System;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.ListPick
{
    /// <summary>
    /// List choice model whose stored indices count every entry while the UI counts only visible
    /// ones; GenericProperty translates between the two.
    /// </summary>
    public class ListPickModel : DisplayStringListModel
    {
        /// <summary>
        /// Lists the integers from min to max as display strings; the stored value is still a list
        /// index, not the integer shown.
        /// </summary>
        public ListPickModel(Func<int> getter, Action<int> setter, string title, int min, int max,
            string defaultDisplayString = null, Func<int, bool> hide = null)
            : this(getter, setter, title, ListAdditions.IntegerStringList(min, max), defaultDisplayString, hide)
        {
        }

        public ListPickModel(Func<int> getter, Action<int> setter, string title, System.Collections.Generic.List<string> displayStrings,
            string defaultDisplayString = null, Func<int, bool> hide = null)
            : base(title, displayStrings, defaultDisplayString)
        {
            // Without a hide function nothing is hidden, so both index mappings become the
            // identity.
            Func<int, bool> myHide = hide ?? (n => false);
            HideFunction = myHide;


            Action<int> modelSetter = n =>
            {
                var nProper = IncreaseIndexToAccountForHiding(n, myHide);
                setter(nProper);
            };
            Func<int> modelGetter = () =>
            {
                var result = getter();
                return DecreaseIndexToAccountForHiding(result, myHide);
            };


            GenericProperty<int> genericProperty = new GenericProperty<int>(modelGetter, modelSetter);

            GenericProperty = genericProperty;
        }

        public GenericProperty<int> GenericProperty { get; set; }

        /// <summary>
        /// Maps the nth visible entry to its backend index by skipping hidden ones. With index 1
        /// hidden, visible 0 maps to 0 and visible 1 maps to 2. Negative input gives 0. The loop
        /// has no upper bound, so it never ends if every later entry is hidden.
        /// </summary>
        public static int IncreaseIndexToAccountForHiding(int visibleIndex, Func<int, bool> hideFunction)
        {
            int backendIndex = -1;

            for (var displayedIndex = 0; displayedIndex <= visibleIndex; backendIndex++)
            {
                if (!hideFunction(backendIndex + 1))
                {
                    displayedIndex++;
                }
            }
            return Math.Max(backendIndex, 0);
        }

        /// <summary>
        /// Counts the visible entries before backEndIndex; with index 1 hidden, backend 2 maps to
        /// 1. A hidden backend index maps to the next visible position.
        /// </summary>
        public static int DecreaseIndexToAccountForHiding(int backEndIndex, Func<int, bool> hideFunction)
        {
            int uiIndex = 0;

            for (int i = 0; i < backEndIndex; i++)
            {
                if (!hideFunction(i))
                {
                    uiIndex++;
                }
            }
            return uiIndex;
        }

        public Func<int, bool> HideFunction { get; set; }

        

        /// <summary>
        /// The visible index, not the backend one.
        /// </summary>
        public int Value
        {
            get
            {
                var genericProperty = GenericProperty;
                var result = genericProperty.Value;
                return result;
            }
        }

        public string GetCurrentDisplayString()
        {
            var value = Value;
            var result = GetDisplayString(value);
            return result;
        }

    }
}
