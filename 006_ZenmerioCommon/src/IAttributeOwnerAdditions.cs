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
        /// A token's encoding with its attributes: "{encoding@key=value,...}" when the handling
        /// keeps any of them, the bare encoding otherwise.
        /// </summary>
        public static string GetEncodingIncludingAttributes(this IAttributeCollection owner, string encoding, EncodingAttributeHandling handling)
        {
            var attributes = owner.GetAttributes(false);
            if (attributes == null || !attributes.AnythingToEncode(handling))
            {
                return encoding;
            }
            return "{" + encoding + "@" + attributes.Encoding(handling) + "}";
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
