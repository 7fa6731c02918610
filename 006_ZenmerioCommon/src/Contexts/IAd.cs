/*
 * Lets a context say whether it wants an ad and give its top margin.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IAd
    {
        FuzzyBool WantsAd();
        float GetAdTopMarginCoefficient();
    }
}
