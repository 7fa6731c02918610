/*
 * Resource paths of text files describing purchasable products.
 */
namespace Zenmerio.Common
{
    public static class ProductDescriptions
    {
        public const string ProUpgradeProductDescriptionPath =
            "Text.PaidVersion.txt";

        public const string SpecialRelativityProductDescriptionPath =
            "Text.SpecialRelativity.txt";
    }
}
