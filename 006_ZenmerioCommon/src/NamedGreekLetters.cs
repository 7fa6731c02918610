/*
 * Catalogue of Greek letters by lowercase name and lowercase character, each held as a single
 * shared static instance, with GreekAlphabet listing all 24 in alphabet order.
 */
using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class NamedGreekLetters
	{
		/// <summary>
		/// Builds a new list on each call, so callers may add, remove or reorder entries without
		/// affecting others; the elements are still the shared instances, so setting their
		/// properties changes them for every user. Being a method, it reads the letters after they
		/// are initialized, whatever the declaration order.
		/// </summary>
		public static List<NamedGreekLetter> GreekAlphabet () =>
			new List<NamedGreekLetter> {
				Alpha,
				Beta,
				Gamma,
				Delta,
				Epsilon,
				Zeta,
				Eta,
				Theta,
				Iota,
				Kappa,
				Lamda,
				Mu,
				Nu,
				Xi,
				Omicron,
				Pi,
				Rho,
				Sigma,
				Tau,
				Upsilon,
				Phi,
				Chi,
				Psi,
				Omega
			};


		/// <summary>
		/// Each letter is created once at type initialization, and the get-only property always
		/// returns that same object.
		/// </summary>
		public static NamedGreekLetter Alpha { get; } = new NamedGreekLetter ("alpha", "α");

		public static NamedGreekLetter Beta { get; } = new NamedGreekLetter ("beta", "β");

		public static NamedGreekLetter Gamma { get; } = new NamedGreekLetter ("gamma", "γ");

		public static NamedGreekLetter Delta { get; } = new NamedGreekLetter ("delta", "δ");

		public static NamedGreekLetter Epsilon { get; } = new NamedGreekLetter ("epsilon", "ε");

		public static NamedGreekLetter Zeta { get; } = new NamedGreekLetter ("zeta", "ζ");

		public static NamedGreekLetter Eta { get; } = new NamedGreekLetter ("eta", "η");

		public static NamedGreekLetter Theta { get; } = new NamedGreekLetter ("theta", "θ");

		public static NamedGreekLetter Iota { get; } = new NamedGreekLetter ("iota", "ι");

		public static NamedGreekLetter Kappa { get; } = new NamedGreekLetter ("kappa", "κ");

		public static NamedGreekLetter Lamda { get; } = new NamedGreekLetter ("lamda", "λ");

		public static NamedGreekLetter Mu { get; } = new NamedGreekLetter ("mu", "μ");

		public static NamedGreekLetter Nu { get; } = new NamedGreekLetter ("nu", "ν");

		public static NamedGreekLetter Xi { get; } = new NamedGreekLetter ("xi", "ξ");

		public static NamedGreekLetter Omicron { get; } = new NamedGreekLetter ("omicron", "ο");

		public static NamedGreekLetter Pi { get; } = new NamedGreekLetter ("pi", "π");

		public static NamedGreekLetter Rho { get; } = new NamedGreekLetter ("rho", "ρ");

		public static NamedGreekLetter Sigma { get; } = new NamedGreekLetter ("sigma", "σ");

		public static NamedGreekLetter Tau { get; } = new NamedGreekLetter ("tau", "τ");

		public static NamedGreekLetter Upsilon { get; } = new NamedGreekLetter ("upsilon", "υ");

		public static NamedGreekLetter Phi { get; } = new NamedGreekLetter ("phi", "φ");

		public static NamedGreekLetter Chi { get; } = new NamedGreekLetter ("chi", "χ");

		public static NamedGreekLetter Psi { get; } = new NamedGreekLetter ("psi", "ψ");

		public static NamedGreekLetter Omega { get; } = new NamedGreekLetter ("omega", "ω");
	}
}
