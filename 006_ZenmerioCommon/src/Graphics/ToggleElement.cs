using Zenmerio.Common.GenericProperties;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// An element that can be turned off or on.
    /// </summary>
    public interface IToggleElement : IElement, IToggleable
    {
    }

    /// <summary>
    /// This is a platform widget which generic code can look at and turn off or on - it could be a radio button or toggle button.
    /// It also gets its own implementation in core, which might be preferred.
    /// </summary>
    public class ToggleElement : Element, IToggleElement
    {
        public bool IsOn { get; set; }

        public override ElementType GetElementType() => ElementType.Toggle;

        public ToggleElement(IElement parent, bool on) : base(parent)
        {
            IsOn = on;
        }


        /// <summary>
        /// This will get the native size and then the super measure.
        /// </summary>
        /// <param name="available"></param>
        public override SizeF DoMeasure(SizeF available)
        {
            var native = this.GetSizeFromNativeElement(available);

            return base.DoMeasure(available);
        }

        public bool GetOn()
        {
            return IsOn;
        }

        /// <summary>
        /// sideEffects is ignored here; subclasses use it to decide whether to write to the model.
        /// </summary>
        public virtual void SetOn(bool nowOn, bool sideEffects)
        {
            IsOn = nowOn;
        }
    }

    public static class ToggleElements
    {
        /// <summary>
        /// Makes a toggle which represents a boolean setting.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static IGenericPropertyToggleElement Native(IElement parent, ISettableNotifierProperty<bool> property) => new GenericPropertyToggleElement(parent, property);

        /// <summary>
        /// Returns the non-native one which always behaves the same (core widget).
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static IGenericPropertyToggleElement Core(IElement parent, ISettableNotifierProperty<bool> property)
        {
            var ret = new GenericPropertyToggleButton(parent, property);
            // Each press flips the state and writes it through to the property.
            ret.PressAction = () => ToggleButtonModelAdditions.ToggleOn(ret, true);
            return ret;
        }

        /// <summary>
        /// Returns the toggle the current platform's widgets create.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static IGenericPropertyToggleElement Platform(IElement parent, ISettableNotifierProperty<bool> property) => OSWidgets.Current.CreateToggle(parent, property);
    }
}
