
/*
 * Lets an attributed object adjust display settings. Its own override hook is applied first, if it
 * has one, and then its output form.
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class NumberDisplaySettingsAdditions
    {
        public static NumberDisplaySettings ApplyOverrides(this NumberDisplaySettings inputSettings, IAttributeCollection attributedObject)
        {
            NumberDisplaySettings settings = inputSettings;

            IOverrideNumberDisplaySettings overrider = attributedObject as IOverrideNumberDisplaySettings;

            if (overrider != null)
            {
                settings = overrider.OverrideSettings(settings);
            }

            IGetFunctionName outputForm = attributedObject.OutputForm;
            // The comparison and the copy both start from inputSettings, not from the overrider's
            // result. When both steps apply, only the new output form carries through. A null
            // attributedObject throws on this line.
            if (outputForm != null && outputForm != inputSettings.OutputForm)
            {
                settings = new NumberDisplaySettings(inputSettings);
                settings.OutputForm = attributedObject.OutputForm;
            }

            return settings;
        }
    }
}
