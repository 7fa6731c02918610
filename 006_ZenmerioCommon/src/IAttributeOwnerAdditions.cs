namespace Zenmerio.Common
{
    public static class IAttributeOwnerAdditions
    {
        public static void ClearAttributes(this IAttributeCollection owner)
        {
            // Owners that return null have nothing to clear, so this is a no-op.
            var attribs = owner.GetAttributes(false);
            if (attribs == null)
            {
                return;
            }
            attribs.Clear();
        }

        /// <summary>
        /// Copies the source's attributes onto the owner (nothing when the source has none).
        /// </summary>
        public static void CloneAttributes(this IAttributeCollection owner, IAttributeCollection source)
        {
            var copy = AttributeCollection.CloneOrNull(source?.GetAttributes(false));
            if (copy != null)
            {
                owner.SetAttributes(copy);
            }
        }

        /// <summary>
        /// Reads attributes written as "key=value,key=value" (what follows "@" in an encoding)
        /// onto the owner.
        /// </summary>
        public static void SetAttributes(this IAttributeCollection owner, string encodedAttributes)
        {
            owner.GetAttributes(true).SetAttributes(encodedAttributes);
        }
    }
}
