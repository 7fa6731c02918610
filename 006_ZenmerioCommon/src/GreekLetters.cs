/*
 * Greek letters kept as one-character strings for building display text.
 */
namespace Zenmerio.Common
{
    public static class GreekLetters
    {
        /// <summary>
        /// Lower-case forms; each value is a single character, so it can be matched as a
        /// one-character token.
        /// </summary>
        public const string Alpha   = "α";
        public const string Beta    = "β";
        public const string Gamma   = "γ";
        public const string Delta   = "δ";
        public const string Epsilon = "ε";
        public const string Zeta    = "ζ";
        public const string Eta     = "η";
        public const string Theta   = "θ";
        public const string Iota    = "ι";
        public const string Kappa   = "κ";
        public const string Lamda   = "λ";
        public const string Mu      = "μ";
        public const string Nu      = "ν";
        public const string Xi      = "ξ";
        public const string Omicron = "ο";
        public const string Pi      = "π";
        public const string Rho     = "ρ";
        public const string Sigma   = "σ";
        public const string Tau     = "τ";
        public const string Upsilon = "υ";
        public const string Phi     = "φ";
        public const string Chi     = "χ";
        public const string Psi     = "ψ";
        public const string Omega =   "ω";

        /// <summary>
        /// The Greek capital delta.
        /// </summary>
        public const string CapitalDelta = "Δ";
        /// <summary>
        /// Holds ∑, the n-ary summation sign (U+2211), not the Greek capital letter Σ (U+03A3), so
        /// text containing Σ will not match it.
        /// </summary>
        public const string CapitalSigma = "∑";

    }
}
