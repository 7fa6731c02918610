/*
 * Decorator policy that always rejects the Display key and hands every other key, together with
 * its attribute, to an inner policy, returning that policy's answer unchanged.
 */
namespace Zenmerio.Common.EncodingAttributeHandlingsSpecific
{
    internal class EncodingAttributeHandlingWithoutDisplayString : EncodingAttributeHandling
    {
        /// <summary>
        /// Can be swapped after construction; later queries use whichever inner policy is set then.
        /// </summary>
        public EncodingAttributeHandling InnerHandling { get; set; }
        public EncodingAttributeHandlingWithoutDisplayString(EncodingAttributeHandling inner)
        {
            InnerHandling = inner;
        }
        public override bool ShouldEncodeAttribute(string key, GenericAttribute attribute)
        {
            if (key == "Display")
                return false;
            return InnerHandling.ShouldEncodeAttribute(key, attribute);
        }
    }
}
