using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Common
{
	public interface IGetTab
	{
		Tab GetTab();
	}
}
