namespace Zenmerio.Common.Graphics
{
    public static class IToggleableAdditions
    {
        /// <summary>
        /// Toggles the state of an <see cref="IToggleable"/>.
        /// </summary>
        /// <param name="toggleMe"></param>
        /// <param name="sideEffects"></param>
        public static void ToggleOn(this IToggleable toggleMe, bool sideEffects)
        {
            var old = toggleMe.GetOn();
            var newOn = !old;
            // The new state is the inverse of the state read just before.
            toggleMe.SetOn(newOn, sideEffects);
        }
    }
}
