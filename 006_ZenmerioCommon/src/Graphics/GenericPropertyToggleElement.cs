using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// A toggle element for a boolean property that has a setter.
    /// </summary>
    public interface IGenericPropertyToggleElement : IToggleElement
    {
        ISettableNotifierProperty<bool> BoolProperty { get; set; }
    }

    /// <summary>
    /// Side effects can be omitted, in which case the property is not set.
    /// </summary>
    public static class IGenericPropertyToggleElementAdditions
    {
        public static void LocalHandleSetOn(this IGenericPropertyToggleElement element, bool nowOn, bool sideEffects)
        {
            // Without side effects only the visual state changes and the property keeps its value.
            if (sideEffects) element.BoolProperty.Value = nowOn;
        }
    }

    /// <summary>
    /// The standard boolean platform toggle element.
    /// </summary>
    public class GenericPropertyToggleElement : ToggleElement, IGenericPropertyToggleElement
    {
        public ISettableNotifierProperty<bool> BoolProperty { get; set; }


        /// <summary>
        /// The initial state is read once from the property.
        /// </summary>
        public GenericPropertyToggleElement(IElement parent, ISettableNotifierProperty<bool> property) : base(parent, property.Value)
        {
            BoolProperty = property;
        }

        public override void SetOn(bool nowOn, bool sideEffects)
        {
            // The local state is set first, then the property is written, which may notify
            // listeners.
            base.SetOn(nowOn, sideEffects);
            this.LocalHandleSetOn(nowOn, sideEffects);
        }

        /// <summary>
        /// This means we must measure ourself with DoMeasure.
        /// </summary>
        public override bool IsNativelySized => true;
    }
}
