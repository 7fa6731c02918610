/*
 * Holds the quantity name string used for currencies in exchange rates.
 */
namespace Zenmerio.Calculator.Core
{
    public static class ExchangeRateStrings
    {
        public const string CURRENCIES_QUANTITY_NAME = "Currency";
    }
}
