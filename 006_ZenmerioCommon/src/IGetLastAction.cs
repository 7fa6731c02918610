/*
 * Supplies the most recent action record.
 */
namespace Zenmerio.Common
{
    public interface IGetLastAction
    {
        LastAction GetLastAction();
    }
}
