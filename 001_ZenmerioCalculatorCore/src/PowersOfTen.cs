/*
 * Maps a power of ten to its word or symbol. Prefix and abbreviationForPower give the SI prefix
 * names and symbols, while Illion and Illiard give number names on two naming scales. Each method
 * is a plain switch that returns null for any power it has no entry for.
 */
namespace Zenmerio.Calculator.Core
{
    public static class PowersOfTen
    {
        /// <summary>
        /// Covers the multiples of three from -24 to 24 except zero; for example 6 gives "mega" and
        /// -9 gives "nano".
        /// </summary>
        public static string Prefix(int forPowerOfTen)
        {
            switch (forPowerOfTen)
            {
                case 3:
                    {
                        return "kilo";
                    }
                case 6:
                    {
                        return "mega";
                    }
                case 9:
                    {
                        return "giga";
                    }
                case 12:
                    {
                        return "tera";
                    }
                case 15:
                    {
                        return "peta";
                    }
                case 18:
                    {
                        return "exa";
                    }
                case 21:
                    {
                        return "zetta";
                    }
                case 24:
                    {
                        return "yotta";
                    }
                case -3:
                    {
                        return "milli";
                    }
                case -6:
                    {
                        return "micro";
                    }
                case -9:
                    {
                        return "nano";
                    }
                case -12:
                    {
                        return "pico";
                    }
                case -15:
                    {
                        return "femto";
                    }
                case -18:
                    {
                        return "atto";
                    }
                case -21:
                    {
                        return "zepto";
                    }
                case -24:
                    {
                        return "yocto";
                    }
            }

            // Reached for zero, for values that are not multiples of three such as 2, and for
            // anything beyond plus or minus 24.
            return null;
        }

        /// <summary>
        /// Gives the SI symbol for the same powers that Prefix accepts. Case matters here: 6 gives
        /// "M" for mega but -3 gives "m" for milli, and 15 gives "P" while -12 gives "p".
        /// </summary>
        public static string abbreviationForPower(int forPowerOfTen)
        {
            switch (forPowerOfTen)
            {
                case 3:
                    {
                        return "k";
                    }
                case 6:
                    {
                        return "M";
                    }
                case 9:
                    {
                        return "G";
                    }
                case 12:
                    {
                        return "T";
                    }
                case 15:
                    {
                        return "P";
                    }
                case 18:
                    {
                        return "E";
                    }
                case 21:
                    {
                        return "Z";
                    }
                case 24:
                    {
                        return "Y";
                    }
                case -3:
                    {
                        return "m";
                    }
                case -6:
                    {
                        // Micro uses the mu symbol rather than a plain Latin letter, so callers
                        // that need plain ASCII text must handle this case.
                        return "µ";
                    }
                case -9:
                    {
                        return "n";
                    }
                case -12:
                    {
                        return "p";
                    }
                case -15:
                    {
                        return "f";
                    }
                case -18:
                    {
                        return "a";
                    }
                case -21:
                    {
                        return "z";
                    }
                case -24:
                    {
                        return "y";
                    }
            }

            // Returns null for the same inputs that Prefix rejects.
            return null;
        }

        /// <summary>
        /// Gives short-scale names, in which each step of three in the exponent gets a new name.
        /// For example, 9 gives "billion" and 12 gives "trillion", running from 3 up to 33.
        /// </summary>
        public static string Illion(int forPowerOfTen)
        {
            switch (forPowerOfTen)
            {
                case 3:
                    {
                        return "thousand";
                    }
                case 6:
                    {
                        return "million";
                    }
                case 9:
                    {
                        return "billion";
                    }
                case 12:
                    {
                        return "trillion";
                    }
                case 15:
                    {
                        return "quadrillion";
                    }
                case 18:
                    {
                        return "quintillion";
                    }
                case 21:
                    {
                        return "sextillion";
                    }
                case 24:
                    {
                        return "septillion";
                    }
                case 27:
                    {
                        return "octillion";
                    }
                case 30:
                    {
                        return "nonillion";
                    }
                case 33:
                    {
                        return "decillion";
                    }
            }

            // Returns null for zero, for negative powers, for values that are not multiples of
            // three, and for anything above 33.
            return null;
        }

        /// <summary>
        /// Gives long-scale names, in which a new -illion name starts every six powers and the
        /// steps between them take -illiard. For example, 9 gives "milliard", 12 gives "billion"
        /// and 15 gives "billiard", so this differs from Illion from 9 upward.
        /// </summary>
        public static string Illiard(int forPowerOfTen)
        {
            switch (forPowerOfTen)
            {
                case 3:
                    {
                        return "thousand";
                    }
                case 6:
                    {
                        return "million";
                    }
                case 9:
                    {
                        return "milliard";
                    }
                case 12:
                    {
                        return "billion";
                    }
                case 15:
                    {
                        return "billiard";
                    }
                case 18:
                    {
                        return "trillion";
                    }
                case 21:
                    {
                        return "trilliard";
                    }
                case 24:
                    {
                        return "quadrillion";
                    }
                case 27:
                    {
                        return "quadrilliard";
                    }
                case 30:
                    {
                        return "quintillion";
                    }
                case 33:
                    {
                        return "quintilliard";
                    }
            }

            // Returns null for the same inputs that Illion rejects.
            return null;
        }

    }
}
