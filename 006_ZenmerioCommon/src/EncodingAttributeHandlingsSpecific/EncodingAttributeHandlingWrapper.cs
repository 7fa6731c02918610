/*
 * Public encoding policy that accepts only the OutputForm and Display keys and rejects every other
 * attribute.
 */
namespace Zenmerio.Common.EncodingAttributeHandlingsSpecific
{
    public class EncodingAttributeHandlingWrapper : EncodingAttributeHandling
    {
        public override bool ShouldEncodeAttribute(string key, GenericAttribute attribute)
        {
            if (key == "OutputForm" || key == "Display")
                return true;
            return false;
        }
    }
}
