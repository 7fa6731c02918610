/*
 * Contract for types that hand out a wrapped payload through GetPayload.
 */
namespace Zenmerio.Common.Generic
{
    public interface IWrapper<TPayload>
    {
        TPayload GetPayload();

    }
}
