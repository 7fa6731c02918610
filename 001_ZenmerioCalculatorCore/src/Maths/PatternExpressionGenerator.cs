using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Maths
{
	/// <summary>
	/// Input is constant definitions, then a "%%" line, then level blocks that each begin with a
	/// line starting with "Level".
	/// </summary>
	public class PatternExpressionGenerator
	{
		public PatternExpressionGenerator(string inputString)
		{
			var lines = TrimmedInputArray(inputString);
            var separatorIndex = lines.IndexOf("%%");

            var constantStrings = lines.GetRange(0, separatorIndex);
			var levelPatternStrings = lines.GetRange(separatorIndex + 1, lines.Count - (separatorIndex + 1));

			var randomizer = new ConstantExpressionRandomizer(constantStrings);
			ConstantRandomizer = randomizer;

			var levelGenerators = new List<PatternExpressionGeneratorForOneLevel>();
			LevelExpressionGenerators = levelGenerators;
			PatternExpressionGeneratorForOneLevel currentGenerator = null;

			var levelIndex = -1;
			// Any lines that come before the first "Level" line are dropped.
			foreach (var line in levelPatternStrings)
			{
				var startsWithLevel = line.StartsWith("Level");
				if (startsWithLevel)
				{
					if (currentGenerator != null)
					{
						levelGenerators.Add(currentGenerator);
					}
					levelIndex++;
					currentGenerator = new PatternExpressionGeneratorForOneLevel(line);
				}
				else 
				{
					if (currentGenerator != null)
					{
						currentGenerator.AddLine(line);
					}
				}
			}

			// Adds the last level, which no following "Level" line has closed.
			levelGenerators.Add(currentGenerator);
		}

		public ConstantExpressionRandomizer ConstantRandomizer { get; set; }

		public List<PatternExpressionGeneratorForOneLevel> LevelExpressionGenerators { get; set; }

		/// <summary>
		/// Splits on "\n". Trimming also strips a trailing "\r", so CRLF input behaves the same.
		/// </summary>
		public static List<string> TrimmedInputArray(string inputString)
		{
			string[] lines = inputString.Split(new string[] { "\n" }, StringSplitOptions.None);

			var ret = new List<string>();
			// Trim each and remove empty lines and commented lines.
			foreach (var rawLine in lines)
			{
				var trimmed = rawLine.Trim();
				var length = trimmed.Length;

				var isEmpty = length == 0;
				var commented = trimmed.StartsWith("#");

				if (!isEmpty && !commented)
				{
					ret.Add(trimmed);
				}
			}
			return ret;
		}

		private string RandomRawPattern(int level)
		{
			var levelGenerators = this.LevelExpressionGenerators;
			var levelGenerator = levelGenerators[level];
			var levelPattern = levelGenerator.GetRandomLine();

			return levelPattern;
		}

		/// <summary>
		/// Replaces each "( fLevel&lt;bits&gt;)" with a random pattern taken from one of the levels
		/// flagged in bits. It repeats on the result until nothing changes or maxDepth passes have
		/// run.
		/// </summary>
		private string PreprocessPattern(string rawPattern, int maxDepth)
		{
			var start = 0;
			var localValue = 0;
			var funcName = "( fLevel";
			var funcNameLength = funcName.Length;
			var localRawPattern = rawPattern;
			while (start < localRawPattern.Length)
			{
				localValue = localRawPattern.IndexOf(funcName, start);

				// No more functions.  Done preprocessing.
				if(localValue == -1)
				{
					break;
				}

				var startOfCaptureGroup = localValue + funcNameLength;

				var indexOfNextCloseParens = localRawPattern.IndexOf(")", startOfCaptureGroup);
				if(indexOfNextCloseParens == -1)
				{
					CommonDebug.UnexpectedInputBreakpoint();
					break;
				}

				// The capture stops one character short of ")": in "( fLevel 011 )" it is " 011".
				var numberText = localRawPattern.Substring(startOfCaptureGroup, indexOfNextCloseParens - startOfCaptureGroup - 1);

				var bitArray = BitArrayAdditions.FromString(numberText);

				var index = bitArray.RandomOnIndex();
				if(index == -1)
				{
					CommonDebug.UnexpectedInputBreakpoint();
				}

				// Now we have the index of the level.  Ask the level of a full random pattern.
				var randomFromLevel = RandomRawPattern(index);

				// Now we bake the replacement text in place, replacing the function name and its
				var lengthToReplace = indexOfNextCloseParens - localValue - 3;
				// Removes "fLevel..." up to the character before ")", which keeps "( " and the
				// closing " )" around the inserted pattern.
				localRawPattern = localRawPattern.Remove(localValue + 2, lengthToReplace);
				localRawPattern = localRawPattern.Insert(localValue + 2, randomFromLevel);

				// Subtle heuristic is returning a value that moves us forward in the string.
				start = localValue + 2 + randomFromLevel.Length;
			}

			// If no changes, return the value.
			if ((localRawPattern == rawPattern) // No more changes -- we've substituted as many functions as there were.
				|| (maxDepth == 1)) // We've hit the limit of the function depth.
			{
				return localRawPattern;
			}
			else
			{
				// Otherwise run the function again on the substituted value, which may have substituted in a new function.
				localRawPattern = PreprocessPattern(localRawPattern, maxDepth - 1);

				return localRawPattern;
			}

		}

		public TokenExpression RandomExpression(int level)
		{
			var pattern = this.RandomRawPattern(level);
			// Preprocess to replace the function calls until none remain for each random selection in the expression.
			var preprocessedPattern = PreprocessPattern(pattern, 5);
			var tokens = 
				preprocessedPattern
				.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

			var elements = tokens.ToList();
			var constantRandomizer = this.ConstantRandomizer;
			var count = elements.Count;

			var ret = new TokenExpression();
			// A "+" is held back until the next token. It is dropped when a constant begins with
			// subtract, so "+ -3" comes out as "-3".
			ITreeToken pendingPlus = null;
			for (var tokenIndex = 0; tokenIndex < count; tokenIndex++)
			{
				var element = elements[tokenIndex];
				// Use the constant's text if the constant exists.
				var expression = constantRandomizer.RandomConstantForKey(element);
				if (expression == null)
				{
					var actuallyInsert = new List<ITreeToken>();
					ManualFileParser.ParseToken(element, actuallyInsert);
					foreach (var toInsert in actuallyInsert)
					{
						if (toInsert.TokenType == TreeTokenType.ADD)
						{
							pendingPlus = toInsert;
							continue;
						}
						else if (pendingPlus != null)
						{
							ret.InsertTokenAtCursorPosition(pendingPlus);
							pendingPlus = null;
						}
						ret.InsertTokenAtCursorPosition(toInsert);
					}
				}
				else
				{
					foreach (var child in expression)
					{
						if(child.TokenType != TreeTokenType.SUBTRACT)
						{
							// not subtract, so we need to do the pending plus.
							if (pendingPlus != null)
							{
								ret.InsertTokenAtCursorPosition(pendingPlus);
							}
						}

						pendingPlus = null;

						ret.InsertTokenAtCursorPosition(child);
					}
				}

				// Lastly, put the cursor at the end.
				ret.MoveCursorToEnd();
			}

			return ret;
		}

		public List<string> GetLevelNames()
		{
			var generators = this.LevelExpressionGenerators;
			var ret = new List<string>();
			foreach (var levelGenerator in generators)
			{
				var name = levelGenerator.LevelName;
				ret.Add(name);
			}
			return ret;
		}

		/// <summary>
		/// Levels are numbered from zero, so this is the highest valid index for RandomExpression.
		/// </summary>
		public int MaximumLevel => this.LevelExpressionGenerators.Count - 1;
	}
}
