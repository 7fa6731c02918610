using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// The requirements a screen meets (paid, complex numbers, ...): content that names a
	/// requirement is shown only where it is met.
	/// </summary>
	public class Requirements
	{
		readonly HashSet<string> _Keys;

		public Requirements()
		{
			_Keys = new HashSet<string>();
		}

		public Requirements(IEnumerable<string> keys)
		{
			_Keys = new HashSet<string>(keys);
		}

		public void Add(string key)
		{
			_Keys.Add(key);
		}

		public bool Contains(string key)
		{
			return _Keys.Contains(key);
		}

		/// <summary>
		/// Whether every one of the keys is met; no keys are always met.
		/// </summary>
		public bool MeetsAll(IEnumerable<string> keys)
		{
			return keys.All(_Keys.Contains);
		}

		/// <summary>
		/// A copy to add to without changing this one.
		/// </summary>
		public Requirements Clone()
		{
			return new Requirements(_Keys);
		}

		public override string ToString()
		{
			return string.Join(",", _Keys.OrderBy(k => k));
		}
	}

	/// <summary>
	/// The requirement names content may ask for.
	/// </summary>
	public static class RequirementKeys
	{
		public const string PaidRequirementKey = "Paid";
		public const string ComplexNumbersRequirementKey = "ComplexNumbers";
		public const string GameRequirementKey = "Game";
		public const string OneVarableRequirementKey = "OneVariable";
	}
}
