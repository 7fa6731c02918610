/*
 * Attribute-encoding policy that accepts every attribute, ignoring both its key and its value.
 */
namespace Zenmerio.Common.EncodingAttributeHandlingsSpecific
{
    internal class EncodingAttributeHandlingAll : EncodingAttributeHandling
    {
        public override bool ShouldEncodeAttribute(string key, GenericAttribute attribute)
        {
            return true;
        }
    }
}
