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
    }
}
