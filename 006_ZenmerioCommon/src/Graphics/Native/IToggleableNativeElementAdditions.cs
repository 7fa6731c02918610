/*
 * Reads a toggle native element's model as an IToggleElement, or null when it is not one, and
 * copies the native on state into that model when it exists.
 */
namespace Zenmerio.Common.Graphics.Native
{
    public static class IToggleableNativeElementAdditions
    {
        public static IToggleElement GetToggleModel(this IToggleableNativeElement nativeElement, bool assertExists = true)
        {
            var model = nativeElement.GetModel() as IToggleElement;
            return model;
        }

        public static void ForwardOnToModel(this IToggleableNativeElement nativeElement, bool assertExists = true)
        {
            var toggleModel = nativeElement.GetToggleModel(assertExists);
            if (toggleModel != null)
            {
                var on = nativeElement.GetOn();
                toggleModel.SetOn(on, true);
            }
        }
    }
}
