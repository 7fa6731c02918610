/*
 * Extension methods that let a calculator treat a TokenExpression as an editable, evaluable
 * formula. They cover moving and editing at a logical cursor, converting the cursor to and from an
 * index path through nested brace lists, parsing and evaluating, structural checks on token
 * shapes, and rewriting relations into subtraction. Editing methods first insert or remove tokens
 * and then shift the cursor with MoveLeft or MoveRight, so the cursor keeps pointing at the same
 * logical spot. Evaluation goes through the EvaluationContext overload of Evaluate: string
 * handling first, then the output form, then an exception-catching strategy. Parse-based queries
 * turn parser exceptions into a fixed fallback result instead of throwing.
 */
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	using System;
	using System.Linq;
	using System.Numerics;
	using System.Collections.Generic;
	using Zenmerio.Common;
	using Zenmerio.Common.Debugging;
	using Zenmerio.Common.Maths.DisplayStrings;
	using Zenmerio.Calculator.Core.Expressions.Parser;
	using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
	using Zenmerio.Calculator.Core.Functions.Visiting;
	using Zenmerio.Calculator.Core.Functions;
	using Zenmerio.Calculator.Core.Json;
	using Zenmerio.Calculator.Core.Commands.Calculator;
	using Zenmerio.Calculator.Core.Commands;
	using Zenmerio.Calculator.Core.Commands.Executor;

	internal static class TokenExpressionAdditions
	{
		public static string Encoding(
			this TokenExpression expression,
			ExpressionValueProvider provider)
		{
			return provider.GetEncoding(expression);
		}

		/// <summary>
		/// Puts the token at the cursor and then steps the cursor right, so it ends just after the
		/// new token. The step succeeds because Insert has already raised Count.
		/// </summary>
		public static void InsertTokenAtCursorPosition(this TokenExpression expression, ITreeToken insertionToken)
		{
			int cursorIndex = expression.GetCursorLogicalIndex();
			expression.Insert(cursorIndex, insertionToken);
			MoveRight(expression, true);
		}

		/// <summary>
		/// Works like backspace: it removes the token left of the cursor and moves the cursor back
		/// by one. At index 0 nothing is removed and the cursor stays put.
		/// </summary>
		public static void RemoveTokenAtCursorPosition(this TokenExpression expression)
		{
			int index = expression.GetCursorLogicalIndex();
			if (index > 0)
			{
				expression.RemoveAt(index - 1);
				expression.SetCursorLogicalIndex(index - 1);
			}
		}

		/// <summary>
		/// Decodes the string first, so the expression is left untouched when decoding yields null
		/// and false is returned.
		/// </summary>
		public static bool BecomeClone(this TokenExpression expression, string s)
		{
			var decoded = TokenExpression.Decode(s);
			if (decoded == null) return false;
			expression.BecomeClone(decoded, false, true);
			return true;
		}

		public static TokenExpression CloneTokenExpression(
			this TokenExpression expression,
			bool really)
		{
			return expression.MaybeApply((e) => e.CloneTokenExpression(), really);
		}

		/// <summary>
		/// Compares only total character counts in the display string. "(1+(2)" has two opens and
		/// one close, so it returns true. ")(" counts as balanced, because order is never checked.
		/// </summary>
		public static bool HasUnmatchedOpenParen(this TokenExpression expression)
		{
			var chars = expression.GetDisplayString().ToCharArray();
			return chars.Count(c => c == '(') > chars.Count(c => c == ')');
		}

		public static string ToStringTree(this TokenExpression This)
		{
			var v = new DebugShowTreeVisitor();
			v.Visit(This);
			return v.GetResult();
		}

		/// <summary>
		/// Clears attributes on a clone, then compares the wrapper's own token encoding with the
		/// encoding the converter gives for the same clone as a TokenExpression. On a mismatch both
		/// encodings are rebuilt and handed to CommonDebug.Ignore, so they can be inspected in a
		/// debugger.
		/// </summary>
		private static bool WrapperEncodingMatchesTokenExpressionEncoding(
			this IWrapper wrapper,
			ExpressionValueProvider converter,
			bool breakAtFailure)
		{
			var clone = wrapper.CloneIWrapper();
			clone.ClearAttributes();
			var expr = clone.ToTokenExpression();
			var attrHandling = EncodingAttributeHandlings.None;
			var ourResult = clone.TokenEncoding(attrHandling);
			var theirResult = expr.Encoding(converter);
			var ret = ourResult == theirResult;
			if (!ret)
			{
				var c = clone.TokenEncoding(attrHandling);
				var e = expr.Encoding(converter);
				CommonDebug.Ignore(c, e);
			}
			return ret;
		}

		public static void IncrementDontRoundtripCount()
		{
		}

		public static void DecrementDontRoundtripCount()
		{
		}

		/// <summary>
		/// An empty expression returns true at once. Otherwise it evaluates the expression gently
		/// with the debug break count raised, and only runs RoundTripTest when that evaluation did
		/// not produce an error wrapper.
		/// </summary>
		public static bool GentleRoundTripTest(
			this TokenExpression te,
			EvaluationContext context,
			bool breakAtFailure = true,
			bool testUIStateFactories = false)
		{
			bool ret = true;
			if (!te.IsEmpty)
			{
				CommonDebug.IncrementBreakCount();
				var error = te.GentleEvaluate(context).IsError();
				CommonDebug.DecrementBreakCount();
				if (!error)
				{
					var canEvaluate = true;
					var store = context.WindowModel;
					ret = te.RoundTripTest(store, canEvaluate, true, false);
				}
			}
			return ret;
		}

		public static bool RoundTripTest(
			this TokenExpression te,
			IGetWindowModel getStore,
			bool canEvaluate = false,
			bool breakAtFailure = true,
			bool testUIStateFactories = false)
		{
			return true;
		}

		/// <summary>
		/// Places the tokens at consecutive positions starting at index. Whether the cursor follows
		/// is decided once, from the state before any insertion, and the cursor then moves right
		/// once per inserted token.
		/// </summary>
		public static void Insert(this TokenExpression expression,
			int index,
			TokenExpressionInsertionCursorHandling cursorHandling,
			params ITreeToken[] insertionTokens)
		{
			bool move = cursorHandling.ShouldMoveCursorForInsertion(expression, index);
			var count = insertionTokens.Length;

			for (int i = 0; i < count; i++)
			{
				var t = insertionTokens[i];
				expression.Insert(index + i, t);
				if (move)
				{
					MoveRight(expression, true);
				}
			}
		}

		public static void RemoveAt(this TokenExpression expression,
			int index,
			TokenExpressionDeletionCursorHandling handling)
		{
			bool move = handling.ShouldMoveCursorForDeletion(expression, index);
			// Read before the removal, because removing a token can change whether the cursor
			// counts as at the end. A cursor that sat at the end is never moved left.
			bool atEnd = CursorIsAtEnd(expression);
			expression.RemoveAt(index);
			if (move && !atEnd) MoveLeft(expression, true); ;
		}

		/// <summary>
		/// Rewrites the first inequality into a difference of two parenthesised sides, working on a
		/// clone. For "a&lt;b" the list becomes [a,b], then [a,(,b], [a,-,(,b], [a,),-,(,b],
		/// [(,a,),-,(,b], and finally "(a)-(b)". It returns null when no inequality token is
		/// present.
		/// </summary>
		public static TokenExpression InequalityToSubtraction(this TokenExpression expression)
		{
			var clone = expression.CloneTokenExpression();
			var ret = OneSidedRelationHandlings.Zero.HandleOneSidedRelations(clone);
			var list = ret.Children;
			// The bound is captured once before the loop. This is sound because the list is
			// changed only right before the method returns.
			for (int i = ret.Count, j = 0; j < i; j++)
			{
				var tok = list[j];
				if (tok.TokenType.IsInequality())
				{
					list.RemoveAt(j);
					ITreeToken sub = CalculatorTokens.CreateSubtractToken(),
						openParen1 = CalculatorTokens.CreateOpenParenToken(),
						closeParen1 = CalculatorTokens.CreateCloseParenToken(),
						openParen2 = CalculatorTokens.CreateOpenParenToken(),
						closeParen2 = CalculatorTokens.CreateCloseParenToken();
					list.Insert(j, openParen1);
					list.Insert(j, sub);
					list.Insert(j, closeParen2);
					list.Insert(0, openParen2);
					list.Add(closeParen1);
					return ret;
				}
			}
			return null;
		}

		/// <summary>
		/// An empty expression counts as Constant. A failed parse and any exception thrown while
		/// parsing or visiting both map to ParseError.
		/// </summary>
		public static ContinuityType GetContinuityType(this TokenExpression expression)
		{
			if (expression.IsEmpty) return ContinuityType.Constant;
			ContinuityType ret;
			try
			{
				var outcome = ExpressionEvaluator.ParseTokenExpression(expression, null, StringLexFailureHandlings.ParseError, null);
				if (outcome.ParseSucceeded)
				{
					var visitor = new ContinuityVisitor();
					var mainContext = outcome.MainExprContext;
					ret = visitor.Visit(mainContext);
				}
				else
				{
					ret = ContinuityType.ParseError;
				}
			}
			catch
			{
				ret = ContinuityType.ParseError;
			}
			return ret;
		}

		/// <summary>
		/// Returns false for an empty expression, for a null main context, and whenever parsing or
		/// visiting throws.
		/// </summary>
		public static bool ContainsTrig(this TokenExpression expression)
		{
			if (expression.IsEmpty) return false;
			var ret = false;
			try
			{
				var mainContext = ExpressionEvaluator.ParseTokenExpression(expression, null, null, null).MainExprContext;
				if (mainContext != null)
				{
					var visitor = new ContainsTrigVisitor();
					ret = visitor.Visit(mainContext);
				}
			}
			catch { }
			return ret;
		}

		/// <summary>
		/// Empty input maps to ParseOutcomes.Empty and a thrown exception to ParseOutcomes.Failed.
		/// Callers therefore always get an outcome object back, never an exception.
		/// </summary>
		public static ParseOutcome ParseOutcome(
			this TokenExpression expression,
			ExpressionStringHandling handling = null,
			StringLexFailureHandling lexFailureHandling = null)
		{
			ParseOutcome res;
			if (expression.IsEmpty)
			{
				res = ParseOutcomes.Empty;
			}
			else
			{
				try
				{
					CommonDebug.IncrementBreakCount();
					res = ExpressionEvaluator.ParseTokenExpression(expression, handling, lexFailureHandling, null);
					CommonDebug.DecrementBreakCount();
				}
				catch
				{
					res = ParseOutcomes.Failed;
				}
			}
			return res;
		}

		public static IWrapperFunction GetOutputFormFromVisitor(this TokenExpression expression)
		{
			var visitor = new GetOutputFormVisitor();
			expression.Accept(visitor);
			return visitor.GetResult();
		}

		public static ITreeToken GetTokenBeforeCursorLogicalIndex(
			this TokenExpression expression,
			int cursorIndex)
		{
			var visitor = new FindTokenBeforeCursorLogicalIndexVisitor(cursorIndex);
			expression.Accept(visitor);
			return visitor.GetResult();
		}

		public static bool CursorIsAtEnd(this TokenExpression expression)
		{
			if (expression.GetCursorLength() == expression.GetCursorLogicalIndex())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// nSkip moves the lookup further left. For example, with the cursor at 5 and nSkip 1, the
		/// token before logical index 4 is returned.
		/// </summary>
		public static ITreeToken GetTokenToTheLeftOfCursor(this TokenExpression expression, int nSkip = 0)
		{
			int cursorIndex = expression.GetCursorLogicalIndex();
			return expression.GetTokenBeforeCursorLogicalIndex(cursorIndex - nSkip);
		}

		/// <summary>
		/// Turns the logical cursor into a character position in the display string. It renders the
		/// tokens before the cursor and measures the text left after SetText. When the attributes
		/// carry their own display string, the result starts at 0. Either way it is clamped to the
		/// length of the full display string.
		/// </summary>
		public static int CursorDisplayIndex(this TokenExpression expression,
			IGetWindowModel window,
			int? logicalIndexOverride = null)
		{
			bool hasOverride = expression.Attributes.AttributeDisplayString != null;
			int ret = 0;
			if (!hasOverride)
			{
				var display = expression.BeforeCursorExpression(logicalIndexOverride).GetDisplayString(window);
				var attrDisplay = AttributedStrings.Empty();
				attrDisplay.SetText(display);
				ret = attrDisplay.Text.Length;
			}
			ret = ret.RestrictToRange(0, expression.GetDisplayString(window).Length, true);
			return ret;
		}

		/// <summary>
		/// Copies tokens until the summed cursor lengths reach the index, so a token the cursor
		/// sits inside is included whole. For example, with token lengths 1, 3 and 1 and index 2,
		/// the sums are 1 and then 4, so two tokens are copied. An index of 0 or less gives an
		/// empty expression.
		/// </summary>
		public static TokenExpression BeforeCursorExpression(
			this TokenExpression te,
			int? cursorLogicalIndexOverride = null)
		{
			var ret = new TokenExpression();
			var index = cursorLogicalIndexOverride ?? te.GetCursorLogicalIndex();
			if (index > 0)
			{
				int count1 = 0;
				foreach (var t in te)
				{
					ret.Add(t);
					count1 += t.GetCursorLength();
					if (count1 >= index)
					{
						break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The really flag turns this into a test: with false it only reports whether a move left
		/// is possible. The lower bound is 0.
		/// </summary>
		public static bool MoveLeft(
			this TokenExpression expression,
			bool really)
		{
			int index = expression.GetCursorLogicalIndex();
			bool ret = index > 0;
			if (index > 0)
			{
				if (really)
				{
					expression.SetCursorLogicalIndex(index - 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// Steps left one position at a time until the predicate accepts an index. It returns false
		/// when it runs past 0 before finding one.
		/// </summary>
		public static bool MoveLeft(
			this TokenExpression expression,
			bool really,
			Func<int, bool> CursorPositionIsLegal)
		{
			int index = expression.GetCursorLogicalIndex() - 1;
			while (true)
			{
				if (index < 0) return false;
				if (CursorPositionIsLegal(index))
				{
					if (really)
					{
						expression.SetCursorLogicalIndex(index);
					}
					return true;
				}
				index--;
			}
		}

		/// <summary>
		/// The upper bound here is Count, the number of tokens, and not GetCursorLength.
		/// </summary>
		public static bool MoveRight(
			this TokenExpression expression,
			bool really)
		{
			int index = expression.GetCursorLogicalIndex();
			var count = expression.Count;
			bool ret = index < count;
			if (index < count)
			{
				if (really)
				{
					expression.SetCursorLogicalIndex(index + 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// Scans rightward from one past the cursor up to GetCursorLength inclusive. It stops at
		/// the first index the predicate accepts.
		/// </summary>
		public static bool MoveRight(
			this TokenExpression expression,
			bool really,
			Func<int, bool> CursorPositionIsLegal)
		{
			int index = expression.GetCursorLogicalIndex() + 1;
			var count2 = expression.GetCursorLength();
			while (true)
			{
				if (index > count2) return false;
				if (CursorPositionIsLegal(index))
				{
					if (really)
					{
						expression.SetCursorLogicalIndex(index);
					}
					return true;
				}
				index++;
			}
		}

		public static void MoveCursorToEnd(this TokenExpression expression)
		{
			expression.SetCursorLogicalIndex(expression.Count);
		}

		/// <summary>
		/// Builds the path by recursing into the brace-list element that the unwrap reports through
		/// listIndex, putting that element's position in front at each level. At the innermost
		/// non-list level the path ends with the plain cursor index, or -1. CursorIndexForIndexPath
		/// turns such a path back into a flat index.
		/// </summary>
		public static List<int> GetCursorIndexPath(
			this TokenExpression expression)
		{
			var listExpressions = new List<TokenExpression>();
			int listIndex;
			var isList = expression.UnwrapListTokenExpression(listExpressions, out listIndex, null);
			List<int> ret = null;
			if (isList && listIndex >= 0)
			{
				ret = listExpressions[listIndex].GetCursorIndexPath();
				ret.Insert(0, listIndex);
			}
			if (ret == null)
			{
				var cursorIndex = expression.GetCursorLogicalIndexOrMinus1();
				ret = new List<int>() { cursorIndex };
			}
			return ret;
		}

		public static bool SetCursorIndexPath(
			this TokenExpression expression,
			bool really,
			params int[] indexPath
			)
		{
			var handling = CursorIndexPathSetHandlings.Default;
			return expression.SetCursorIndexPath(really, handling, indexPath);
		}

		public static void SetCursorIndexPath(
			this TokenExpression expression,
			bool really,
			IndexOutOfBoundsHandling oobHandling,
			IndexOutOfBoundsHandling lastIndexHandling,
			params int[] indexPath
			)
		{
			int index = expression.CursorIndexForIndexPath(oobHandling, lastIndexHandling, indexPath);
			if (index >= 0)
			{
				expression.SetCursorLogicalIndex(index);
			}
		}

		/// <summary>
		/// Returns whether the resolved index differs from the current cursor, even when really is
		/// false. A negative resolved index means the path was rejected, and the result is then
		/// false.
		/// </summary>
		public static bool SetCursorIndexPath(
			this TokenExpression expression,
			bool really,
			IndexOutOfBoundsHandling handling,
			IndexOutOfBoundsHandling lastIndexHandling,
			List<int> indexPath)
		{
			var ret = false;
			int index = expression.CursorIndexForIndexPath(handling, lastIndexHandling, indexPath);
			if (index >= 0)
			{
				ret = index != expression.GetCursorLogicalIndex();
				if (really)
				{
					expression.SetCursorLogicalIndex(index);
				}
			}
			return ret;
		}

		/// <summary>
		/// A null handling falls back to Default. When really is set, the cursor is then nudged to
		/// a position the handling's tester accepts. The returned flag reflects the change before
		/// that nudge.
		/// </summary>
		public static bool SetCursorIndexPath(
			this TokenExpression expression,
			bool really,
			CursorIndexPathSetHandling handling,
			List<int> indexPath)
		{
			if (handling == null) handling = CursorIndexPathSetHandlings.Default;
			var handling1 = handling.GetOutOfBoundsHandling();
			var handling2 = handling.GetLastIndexOutOfBoundsHandling();
			var ret = expression.SetCursorIndexPath(really, handling1, handling2, indexPath);
			if (really)
			{
				TokenExpressionCursorMover mover = handling.GetCursorMover();
				var tester = handling.GetLegalityTester();
				mover.MoveCursorToLegalPosition(expression, tester);
			}
			return ret;
		}

		public static bool SetCursorIndexPath(
			this TokenExpression expression,
			bool really,
			CursorIndexPathSetHandling handling,
			params int[] indexPath)
		{
			var list = indexPath.ToList();
			return expression.SetCursorIndexPath(really, handling, list);
		}

		/// <summary>
		/// An empty path gives -1. A single index into a list expression becomes that index plus 0,
		/// meaning the start of the chosen element. A single index into a non-list is checked
		/// against the cursor length. Longer paths pick a list element, resolve the rest of the
		/// path inside it, and add the element's starting offset from indexList. For example, path
		/// [1,2] with element 1 starting at 5 resolves to 7. A -1 at any level ends the whole
		/// lookup with -1.
		/// </summary>
		public static int CursorIndexForIndexPath(this TokenExpression expression,
			IndexOutOfBoundsHandling handling,
			IndexOutOfBoundsHandling lastIndexHandling,
			List<int> indexPath)
		{
			var count = indexPath.Count();
			int cursorLength = expression.GetCursorLength();
			int ret;
			switch (count)
			{
				case 0: ret = -1; break;
				case 1:
					if (expression.IsListExpression())
					{
						var newList = indexPath.Select(n => n).ToList();
						newList.Add(0);
						ret = expression.CursorIndexForIndexPath(handling, lastIndexHandling, newList);
					}
					else
					{
						ret = indexPath[0];
						lastIndexHandling.CheckIntForOutOfBounds(ref ret, cursorLength);
					}
					break;

				default:
					var index1 = indexPath[0];
					var listTokens = new List<TokenExpression>();
					int listIndex;
					var indexList = new List<int>();
					var isList = expression.UnwrapListTokenExpression(listTokens, out listIndex, indexList);
					if (!isList)
					{
						ret = -1;
					}
					else
					{
						int maxIndex = indexList.Count;
						// The handling may clamp index1 or set it to -1 to reject it. Rejection is
						// checked immediately below.
						handling.CheckIntForOutOfBounds(ref index1, maxIndex - 1);
						if (index1 == -1)
						{
							ret = -1;
						}
						else
						{
							var listBegin = indexList[index1];
							var subListTokenExpression = listTokens[index1];
							var finalList = indexPath.GetRange(1, count - 1);
							var p = subListTokenExpression.CursorIndexForIndexPath(handling, lastIndexHandling, finalList);
							if (p == -1)
							{
								ret = -1;
							}
							else
							{
								ret = listBegin + p;
							}
						}
					}
					break;
			}
			return ret;
		}

		public static int CursorIndexForIndexPath(
			this TokenExpression expression,
			IndexOutOfBoundsHandling handling,
			IndexOutOfBoundsHandling lastIndexHandling,
			params int[] indexPath)
		{
			var list = indexPath.ToList();
			return expression.CursorIndexForIndexPath(handling, lastIndexHandling, list);
		}

		/// <summary>
		/// Passes ExpressionStringHandlings.None, so string tokens are not lexed here, unlike the
		/// TryLex default in the main Evaluate.
		/// </summary>
		public static IWrapper GentleEvaluate(
			this TokenExpression expression,
			EvaluationContext context)
		{
			return expression.Evaluate(context, null, ExpressionStringHandlings.None, null);
		}

		public static IWrapper Evaluate(
			this TokenExpression expression,
			IGetWindowModel getStore,
			IWrapperFunction outputFormQ = null,
			ExpressionStringHandling stringStrat = null,
			ExceptionCatchingStrategy exceptionStrat = null)
		{
			// Each call builds a fresh NullZeroFunction context from the window model and forwards
			// to the context-based overload.
			var context = EvaluationContexts.NullZeroFunction(getStore, null, true);
			return Evaluate(expression, context, outputFormQ, stringStrat, exceptionStrat);
		}

		public static double EvaluateToDouble(this TokenExpression expression,
			IGetWindowModel window,
			ExpressionStringHandling stringHandling = null,
			ExceptionCatchingStrategy exceptionStrat = null)
		{
			var context = EvaluationContexts.NullZeroFunction(window, null, true);
			return expression.Evaluate(context, null, stringHandling, exceptionStrat).DoublePayload;
		}

		public static Complex EvaluateToComplex(this TokenExpression expression,
			IGetWindowModel window,
			ExpressionStringHandling stringHandling = null,
			ExceptionCatchingStrategy exceptionStrat = null)
		{
			var context = EvaluationContexts.NullZeroFunction(window, null, true);
			return expression.Evaluate(context, null, stringHandling, exceptionStrat).ComplexPayload;
		}

		/// <summary>
		/// String handling runs first and yields the expression that is actually evaluated. The
		/// output form is taken from that rewritten expression unless the caller supplies one.
		/// </summary>
		public static IWrapper Evaluate(
			this TokenExpression expression,
			EvaluationContext context,
			IWrapperFunction outputFormQ = null,
			ExpressionStringHandling stringStrat = null,
			ExceptionCatchingStrategy exceptionStrat = null)
		{
			stringStrat = stringStrat ?? ExpressionStringHandlings.TryLex;
			var finalExpression = stringStrat.HandleStrings(expression);
			if (outputFormQ == null)
			{
				outputFormQ = GetOutputFormFromVisitor(finalExpression);
			}
			IWrapper ret;
			// For the String output form nothing is evaluated. The result is the display string of
			// the original, unrewritten expression.
			if (outputFormQ == OutputForms.String)
			{
				ret = new StringWrapper(expression.GetDisplayString(), false);
			}
			else
			{
				if (exceptionStrat == null)
				{
					exceptionStrat = ExceptionCatchingStrategies.BreakThenErrorWrapper;
				}
				ret = exceptionStrat.Evaluate(finalExpression, context);
			}
			// Stamped on the result in both branches, so callers can rely on OutputForm matching
			// the form that was chosen.
			ret.OutputForm = outputFormQ;
			return ret;
		}

		/// <summary>
		/// True only for exactly two tokens: an opening brace followed by a closing brace.
		/// </summary>
		public static bool IsEmptyList(this TokenExpression expression)
		{
			if (expression.Count == 2 &&
				(expression[0].IsOpenBrace()) &&
				(expression[1].IsCloseBrace()))
			{
				return true;
			}
			return false;
		}

		public static bool IsListExpression(this TokenExpression expression)
		{
			int index;
			return expression.UnwrapListTokenExpression(null, out index, null);
		}

		public static int ListCount(this TokenExpression listExpression)
		{
			int listStart;
			List<int> indexList = new List<int>();
			listExpression.UnwrapListTokenExpression(null, out listStart, indexList);
			return indexList.Count;
		}

		public static bool IsLoneMinusSign(this TokenExpression expression)
		{
			var ret = false;
			if (expression.NonEofCount() == 1 && expression.First().IsMinusSignOrSubtract(true))
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Every row must report the same ListCount. For example, two rows of two items give (2,
		/// 2). Ragged rows, a non-list input, or no rows at all (where columnCount stays -1) give
		/// (-1, -1).
		/// </summary>
		public static NRowsColumns MatrixSize(this TokenExpression expression)
		{
			var rows = expression.UnwrappedFromList();
			int rowsCount = -1;
			int columnCount = -1;
			if (rows != null)
			{
				rowsCount = rows.Count();
				foreach (var row in rows)
				{
					var columnsCount2 = row.ListCount();
					if (columnCount == -1)
					{
						columnCount = columnsCount2;
					}
					else if (columnCount != columnsCount2)
					{ rowsCount = -1; break; }
				}
			}

			if (rowsCount < 0 || columnCount < 0)
			{
				rowsCount = -1;
				columnCount = -1;
			}
			return new NRowsColumns(rowsCount, columnCount);
		}

		public static int NonEofCount(this TokenExpression expression)
		{
			return expression.Count(tkn => tkn.TokenType != TreeTokenType.EOF);
		}

		private static IEnumerable<ITreeToken> RemoveInitialMinusSign(
			this IEnumerable<ITreeToken> tokens)
		{
			if (tokens.IsNonempty() && tokens.First().IsMinusSignOrSubtract(true))
			{
				tokens = tokens.SkipFirst();
			}
			return tokens;
		}

		/// <summary>
		/// Two shapes are accepted. The first is a single non-EOF token that is a DigitToken or
		/// DoubleWrapper. The second is exactly one decimal point, where every token after an
		/// optional leading minus is a digit, the point, or EOF. So "-3.5" passes and "1.2.3"
		/// fails.
		/// </summary>
		public static bool IsPureDecimal(this TokenExpression expression)
		{
			if (expression.NonEofCount() == 1)
			{
				if (expression[0] is DigitToken || expression[0] is DoubleWrapper)
				{
					return true;
				}
			}
			if (expression.Count(tkn => tkn.IsDecimalPoint()) == 1)
			{
				if (expression.RemoveInitialMinusSign().All(tkn => tkn.IsDecimalPoint() || tkn.IsDigit(true) || tkn.IsEof()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Accepts a single divide that is not the first token, with an integer on each side, where
		/// each side may start with a minus sign. For example, "-3/-4" passes. A divide at index 0
		/// fails, because pos must be above 0.
		/// </summary>
		public static bool IsPureFraction(this TokenExpression expression)
		{
			int pos = expression.OnlyIndexOrNegativeOne(tkn => tkn.IsDivide());
			if (pos > 0)
			{
				var beforeDiv = expression.Take(pos);
				var afterDiv = expression.Skip(pos + 1);
				var lhs = beforeDiv.RemoveInitialMinusSign().ToList();
				var rhs = afterDiv.RemoveInitialMinusSign().ToList();
				if (lhs.IsInteger() && rhs.IsInteger())
				{
					return true;
				}
			}
			return false;
		}

		public static bool HangsTogetherWithoutExtraParens(this TokenExpression expression)
		{
			var res = expression.ParseOutcome();
			if (res.ParseSucceeded)
			{
				var context = res.MainExprContext;
				var visitor = new HangsTogetherWithoutParensVisitor();
				return context.Accept(visitor);
			}
			return false;
		}

		/// <summary>
		/// Rewrites "L=R" into "(L)-(R)". For "a=b" the '=' at index 1 is removed and the
		/// parentheses are placed around the old left side, which is shifted by one because of the
		/// leading '('. A leading '=' gives "-(R)" and a trailing '=' is simply dropped. With no
		/// match the same instance is returned, not a copy.
		/// </summary>
		public static TokenExpression CollectAllTermsOnLeftSide(this TokenExpression expression)
		{
			var index = expression.OnlyIndexOrNegativeOne(tkn => tkn.TokenType == TreeTokenType.EQUALS);
			TokenExpression ret;
			if (index == -1)
			{
				ret = expression;
			}
			else if (index == expression.Count - 1)
			{
				ret = expression.CloneTokenExpression();
				ret.RemoveAt(ret.Count - 1);
			}
			else if (index == 0)
			{
				ret = expression.CloneTokenExpression();
				ret.RemoveAt(0);
				ret.Insert(0, CalculatorTokens.CreateSubtractToken());
				ret.Insert(1, CalculatorTokens.CreateOpenParenToken());
				ret.Insert(ret.Count, CalculatorTokens.CreateCloseParenToken());
			}
			else
			{
				ret = expression.CloneTokenExpression();
				ret.RemoveAt(index);
				ret.Insert(0, CalculatorTokens.CreateOpenParenToken());
				ret.Insert(index + 1, CalculatorTokens.CreateCloseParenToken());
				ret.Insert(index + 2, CalculatorTokens.CreateSubtractToken());
				ret.Insert(index + 3, CalculatorTokens.CreateOpenParenToken());
				ret.Add(CalculatorTokens.CreateCloseParenToken());
			}
			return ret;
		}

		/// <summary>
		/// The parse is checked once, and null is returned only when returnNullIfUndefined is set
		/// and parsing fails. Every call of the returned delegate runs Setup with x on the same
		/// parameter object, then evaluates the expression against it and reads the double payload.
		/// </summary>
		public static Func<double, double> EvaluateToFunction(this TokenExpression te,
			IGetWindowModel window,
			NonCheckingUnivariateEvaluationParameter parameter,
			bool returnNullIfUndefined)
		{
			var parseOutcome = te.ParseOutcome();
			if (returnNullIfUndefined && parseOutcome.ParseFailed())
			{ return null; }
			var evalContext = EvaluationContexts.NullUndefined(window, null, true);
			return (x) =>
			{
				parameter.Setup(x);
				return ExpressionEvaluator.EvaluateFunctionExpressionGeneric(te, evalContext, ExpressionStringHandlings.TryLex).Invoke(parameter).DoublePayload;
			};
		}

		/// <summary>
		/// Returns null when parsing fails or throws. Otherwise it converts the parse tree to a
		/// wrapper without evaluating it.
		/// </summary>
		public static IWrapper ToUnevaluatedWrapper(this TokenExpression te)
		{
			IWrapper ret = null;
			try
			{
				var outcome = ExpressionEvaluator.ParseTokenExpression(te, null, null, null);
				if (outcome.ParseSucceeded)
				{
					ret = outcome.MainExprContext.ToUnevaluatedWrapper();
				}
			}
			catch
			{ }
			return ret;
		}

		/// <summary>
		/// True when the token at index sits between a neighbour whose display ends with "(" and
		/// one whose display starts with ")". The first and last positions have only one neighbour,
		/// so they always give false.
		/// </summary>
		public static bool IsolatesChild(
			this TokenExpression te,
			int index)
		{
			if (index > 0 && index < te.Count - 1)
			{
				var left = te[index - 1];
				var right = te[index + 1];
				return left.GetDisplayString().EndsWithInvariant("(")
					   && right.GetDisplayString().StartsWithInvariant(")");
			}

			return false;
		}

		/// <summary>
		/// Evaluates with the Identity output form so the value keeps its structure. It then
		/// differentiates with respect to variableName and turns the result back into tokens.
		/// </summary>
		public static TokenExpression Derivative(
			this TokenExpression te,
			IGetWindowModel getStore,
			string variableName,
			bool simplify)
		{
			var der = te.Evaluate(getStore, CalculatorOutputForms.Identity).Derivative(variableName, simplify).ToTokenExpression();
			return der;
		}
	}
}
