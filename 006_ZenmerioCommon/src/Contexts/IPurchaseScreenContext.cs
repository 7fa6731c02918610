namespace Zenmerio.Common.Contexts
{
    /// <summary>
    /// A screen that offers a purchase; the platform app builds its content from the model.
    /// </summary>
    public interface IPurchaseScreenContext : IScreenContext, IGetPurchaseModel
    {
    }
}
