/*
 * Encoding policy that rejects every attribute, so nothing is encoded.
 */
namespace Zenmerio.Common.EncodingAttributeHandlingsSpecific
{
    internal class EncodingAttributeHandlingNone : EncodingAttributeHandling
    {
        public override bool ShouldEncodeAttribute(string key, GenericAttribute attribute)
        {
            return false;
        }
    }
}
