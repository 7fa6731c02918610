/*
 * A base for model types whose ToString returns the name that ObjectNamer gives them.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public class ModelObject
	{
		public override string ToString()
		{
			return ObjectNamer.NameForObject(this);
		}
	}
}
