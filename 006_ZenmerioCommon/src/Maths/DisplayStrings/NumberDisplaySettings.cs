
/*
 * Pairs an output form with decimal options. DecimalPlaces reads and writes straight through to
 * the options object, so it affects every holder of that object. The copy constructor duplicates
 * the options but keeps the same output-form reference.
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public class NumberDisplaySettings
    {
        public IGetFunctionName OutputForm
        { get; set; }

        public DecimalDisplayOptions DecimalOptions
        { get; set; }

        public NumberDisplaySettings(IGetFunctionName outputForm, DecimalDisplayOptions decimalOptions)
        {
            OutputForm = outputForm;
            DecimalOptions = decimalOptions;
        }

        public int DecimalPlaces
        {
            get
            {
                return DecimalOptions.DecimalPlaces;
            }
            set
            {
                DecimalOptions.DecimalPlaces = value;
            }
        }

        public NumberDisplaySettings(NumberDisplaySettings cloneMe):this(cloneMe.OutputForm, new DecimalDisplayOptions(cloneMe.DecimalOptions))
        {
        }

        /// <summary>
        /// Returns this same instance when the form already matches, so the result may be shared
        /// with the caller's original. Otherwise it clones and then swaps in the new form.
        /// </summary>
        public NumberDisplaySettings CloneWithOutputForm(IGetFunctionName newForm)
        {
            if (this.OutputForm == newForm)
            {
                return this;
            }

            NumberDisplaySettings clone = new NumberDisplaySettings(this);
            clone.OutputForm = newForm;
            return clone;
        }
    }
}
