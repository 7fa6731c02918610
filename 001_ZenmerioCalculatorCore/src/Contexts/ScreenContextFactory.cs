/*
 * Builds screen contexts for constants, datasets, named equations and reference web pages. It can
 * also rebuild a context from a saved attribute dictionary, where only the "equationcontext" class
 * tag is recognised. Web page contexts read their HTML from a SQLite page table row. That HTML is
 * wrapped in a prefix and suffix loaded once from bundled resources and cached in static fields.
 * Lookups that find nothing return null instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.UserData;
using SQLitePCL;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal static class ScreenContextFactory
	{


		#region Reconstituting from saved data (History, Recall)

		public const string ContextClassKey = "contextclass";

		public const string ConstantContextClassName = "equationcontext";
		public const string IndexKey = "index";
		/// <summary>
		/// The stored index is 1-based: an "index" value of "3" selects Constants[2]. A missing or
		/// non-numeric index returns null. So does any exception from the lookup or constructor,
		/// including an index of 0 or one past the end.
		/// </summary>
		public static EquationContext ConstantContextFromDictionary(DictionaryAttribute dictionary)
		{
			EquationContext returnValue = null;
			string indexKey = IndexKey;
			string indexText = dictionary.StringForKey(indexKey);
			int? indexQ = IntAdditions.TryParseQ(indexText);
			if( indexQ == null ) {
				return null;
			}
			int index = indexQ.Value;
			int nameIndex = index - 1;
			try {
				UserEquation constant = StaticUserExpressions.Constants[nameIndex];
				returnValue = new EquationContext(constant);
			} catch {
				return null;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns null when the "contextclass" key is absent or its payload is any class name
		/// other than ConstantContextClassName.
		/// </summary>
		public static IScreenContext FromDictionary(DictionaryAttribute dictionary)
		{
			IScreenContext returnValue = null;
			string contextClassKey = ContextClassKey;
			if( dictionary.ContainsKey(contextClassKey)) {
				GenericAttribute contextClassAttribute = dictionary[contextClassKey];
				switch( contextClassAttribute.PayloadString )
				{
					case ConstantContextClassName:
						returnValue = ConstantContextFromDictionary(dictionary);
						break;
				}
			}
			return returnValue;
		}

		#endregion Reconstituting from saved data (History, Recall)

		#region Creating Contexts

		/// <summary>
		/// The index is written to shared static state before the context is built, and it stays
		/// set after this call returns.
		/// </summary>
		public static DatasetContext DatasetScreenContext(int index)
		{
			StaticStatsDatasets.DatasetAndFriendsIndex = index;
			var returnValue = new DatasetContext();
			return returnValue;
		}

		/// <summary>
		/// Returns null when the named invokable is some UserExpression other than a UserEquation.
		/// </summary>
		public static EquationContext EquationScreenContext(string equationName)
		{
			UserExpressionInvokablePackage equationPackage = UserExpressionInvokablePackages.PackageNamed(equationName);
			UserExpression equation = equationPackage.GetInvokable();
			UserEquation equationCast = equation as UserEquation;
			EquationContext returnValue = null;
			if (equationCast != null) {
				returnValue = new EquationContext(equationCast);
			}
			return returnValue;
		}

		/// <summary>
		/// A missing "Html" entry, or one that is not a string, passes null as the HTML. The
		/// entry's Key becomes the context's tag.
		/// </summary>
		public static WebScreenContext ChildWebScreenContext(DefaultTableEntry<int> entry)
		{
			Dictionary<string, object> payload = entry.SQLitePayload;
			string tag = entry.Key;
			object htmlObject;
			string htmlKey = "Html";
			payload.TryGetValue(htmlKey, out htmlObject);
			string html = htmlObject as string;
			string htmlPrefix = HTMLPrefix;
			string htmlSuffix = HTMLSuffix;
			WebScreenContext returnValue = new WebScreenContext(tag, html, htmlPrefix, htmlSuffix);
			return returnValue;
		}

		/// <summary>
		/// Loads rows matching the ID into the page table inside a connection that is disposed at
		/// once. It then scans the table's entries for that ID and returns null when none matches.
		/// </summary>
		public static WebScreenContext ChildWebScreenContext(int recordID)
		{
			var pageTable = SQLiteTables.GetPageTable();
			string queryString = "WHERE ID=" + recordID;
			using( var conn = CalculatorSQLiteHelper.NewReferenceConnection )
			{
				pageTable.LoadExisting(conn, queryString);
			}
			Dictionary<string, DefaultTableEntry<int>> entries = pageTable.Entries;
			foreach( KeyValuePair<string, DefaultTableEntry<int>> entryPair in entries ) {
				DefaultTableEntry<int> entry = entryPair.Value;
				int id = entry.ID;
				if( id == recordID ) {
					return ScreenContextFactory.ChildWebScreenContext(entry);
				}
			}
			return null;
		}

		static string _HTMLPrefix = null;
		/// <summary>
		/// Loaded lazily from the embedded resource. If StringFromFile returns null, the field
		/// stays null and the load is tried again on the next access.
		/// </summary>
		public static string HTMLPrefix
		{
			get {
				if (_HTMLPrefix == null) {
					string htmlPrefixDirs = "Resources.HTML.PrefixForReference.htmlPrefix";
					_HTMLPrefix = CalculatorResourceProvider.StringFromFile(htmlPrefixDirs);
				}
				return _HTMLPrefix;
			}
		}

		static string _HTMLSuffix = null;
		public static string HTMLSuffix
		{
			get {
				if (_HTMLSuffix == null) {
					string htmlSuffixDirs = "Resources.HTML.SuffixForReference.htmlSuffix";
					_HTMLSuffix = CalculatorResourceProvider.StringFromFile(htmlSuffixDirs);
				}
				return _HTMLSuffix;
			}

		}

		#endregion Creating Contexts
	

	}
}
