/*
 * Contract for any object that returns its distribution name as a string.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IGetDistributionName
    {
        string GetDistributionName();
    }
}
