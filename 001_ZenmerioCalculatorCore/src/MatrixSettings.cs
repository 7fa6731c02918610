/*
 * Stores two matrix options, saved through dictionary operations, and a map from keypress names to
 * programmed command strings. The map is serialized as JSON and saved through the window's
 * settings whenever it changes.
 */
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using System.Collections.Generic;
using IF = Zenmerio.Common.IFlexibleDictionary;
using DictionaryOperation = Zenmerio.Common.DictionaryOperation;
using BoolAttribute = Zenmerio.Common.BooleanAttribute;
using Zenmerio.Calculator.Core.Expressions;
using Newtonsoft.Json;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core {
	internal class MatrixSettings : DictionaryOperationTarget {
		private const string MatrixRoundoffKey = "MatrixRounding";
		public bool MatrixRoundoff { get; set; }

		private const string AdjacentDotProductKey = "AdjacentDotProduct";



		public bool InterpretAdjacentRowOrColumnMatrixProductAsDotProduct { get; set; }
		public MatrixSettings() {

		}
		/// <summary>
		/// Both options default to true when the table has no entry for them.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			MatrixRoundoff = op.PerformBool(MatrixRoundoff, MatrixRoundoffKey, true);
			InterpretAdjacentRowOrColumnMatrixProductAsDotProduct = op.PerformBool(InterpretAdjacentRowOrColumnMatrixProductAsDotProduct, AdjacentDotProductKey, true);
		}
	}
	/// <summary>
	/// Opt-in serialization makes ProgrammedCommands the only JSON member, and reference handling
	/// is turned on for this object.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.Auto)]
	internal class ProgrammableInsertCommandLookups : DictionaryOperationTarget, IIsEmpty {
		/// <summary>
		/// Dictionary operations are not supported here: any call throws BreakingException, so this
		/// type is saved only through its JSON members.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			throw new Zenmerio.Common.Debugging.BreakingException();
		}
		[JsonConstructor]
		public ProgrammableInsertCommandLookups() {
			ProgrammedCommands = new Dictionary<string, string>();
		}
		[JsonProperty]
		public Dictionary<string, string> ProgrammedCommands { get; set; }
		public bool IsEmpty {
			get {
				return ProgrammedCommands.IsNullOrEmpty();
			}
		}

		/// <summary>
		/// Returns null for a keypress that has no programmed command.
		/// </summary>
		public string ProgrammedCommandForKeypress(string keypressName) {
			var dict = ProgrammedCommands;
			var result = dict.ContainsKey(keypressName) ?
				dict[keypressName] :
				null;
			return result;
		}

		private void SaveState(IGetWindowModel context) {
			var wsCore = context.GetSettingsViaWM();
			wsCore.Save(context, true);
		}
		/// <summary>
		/// Adding or overwriting an entry saves the window settings immediately.
		/// </summary>
		public void ProgramCommandForKeypress(IGetWindowModel context, string keypressName, string programmingString) {
			ProgrammedCommands[keypressName] = programmingString;
			SaveState(context);
		}

		/// <summary>
		/// Saves only when an entry was actually removed; an unknown keypress changes nothing.
		/// </summary>
		public void DeprogramCommandForKeypress(IGetWindowModel context, string keypressName) {
			var dict = ProgrammedCommands;
			if (dict.ContainsKey(keypressName)) {
				dict.Remove(keypressName);
				SaveState(context);
			}
		}

		/// <summary>
		/// Decodes the stored token string into an expression and returns that expression's display
		/// text.
		/// </summary>
		public static string ProgramDisplayString(string programString) {
			var tempResult = Expressions.TreeTokens.TokenExpression.Decode(programString);
			var result = tempResult.GetDisplayString();
			return result;
		}
	}
}
