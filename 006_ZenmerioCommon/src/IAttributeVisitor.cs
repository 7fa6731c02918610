/*
 * Visitor over four attribute kinds: generic, dictionary, array and string. Each visit returns a
 * TResult.
 */
namespace Zenmerio.Common
{
	public interface IAttributeVisitor<TResult>
	{
		TResult Visit(GenericAttribute attribute);

		TResult Visit(DictionaryAttribute attribute);

		TResult Visit(ArrayAttribute attribute);

		TResult Visit(StringAttribute attribute);
	}
}
