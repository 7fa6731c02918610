using System;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.UnitConverter
{
    /// <summary>
    /// Handles currency conversions. 
    /// </summary>        
    class CurrencyQuantity : Quantity
    {
        /// <summary>
        /// sorts items by their name
        /// </summary>
        public override void SortUnits()
        {
            // String CompareTo follows the current culture, so the order can vary with the device
            // locale.
            Units.Sort((unit1, unit2) => unit1.Name.CompareTo(unit2.Name));
        }

        /// <summary>
        /// in addition to the default functionality, we handle the case where
        /// there is no exchange rate available
        /// </summary>
        public override string DisplayStringOverride(double amount)
        {
            // A missing exchange rate gives a non-finite amount (NaN or infinity), which would
            // display as a meaningless number, so it shows "no data" instead.
            if (amount.IsFinite() == false)
            {
                return "no data";
            }

            return base.DisplayStringOverride(amount);
        }

        public CurrencyQuantity(DictionaryAttribute attribute, Requirements require) : base(attribute, require)
        { }
    }
}
