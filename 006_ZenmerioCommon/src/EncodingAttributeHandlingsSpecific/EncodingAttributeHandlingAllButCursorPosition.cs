/*
 * Encoding policy that accepts every attribute except those keyed exactly CursorLogicalIndex or
 * IsStatic; the attribute value itself is never inspected.
 */
namespace Zenmerio.Common.EncodingAttributeHandlingsSpecific
{
    internal class EncodingAttributeHandlingAllButCursorPosition : EncodingAttributeHandling
    {
        public override bool ShouldEncodeAttribute(string key, GenericAttribute attribute)
        {
            if (key == "CursorLogicalIndex" || key == "IsStatic")
                return false;
            return true;
        }
    }
}
