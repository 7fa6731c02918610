/*
 * Builds random TokenExpressions from a text pattern definition. The input is split into clean
 * lines: those before the "%%" line define constants, and those after it are grouped into levels,
 * each starting at a line beginning with "Level". RandomExpression picks a pattern from one level
 * and expands each "( fLevel… )" marker with a random pattern from the levels the marker names,
 * over at most five passes. It then splits the result on spaces and turns each key into either a
 * random constant's tokens or parsed tokens.
 */
namespace Zenmerio.Calculator.Core.Maths.GuessMyFunctionGame
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenmerio.Calculator.Core.Expressions;
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Common;
    using Zenmerio.Common.Resources;
    using Zenmerio.Common.Debugging;

    /// <summary>
    /// Class of two parts.
    /// The first is randomized associations of keys to constants.
    /// The second is randomized expression generation.
    /// The second part asks the major part of this class to do much of the randomization.
    /// </summary>
    public class PatternExpressionGenerator
    {
        public ConstantExpressionRandomizer ConstantRandomizer { get; set; }
        public List<PatternExpressionGeneratorForOneLevel> LevelExpressionGenerators { get; set; }

        /// <summary>
        /// Trim also drops a trailing carriage return, so input with "\r\n" line ends works. For
        /// example "a\r\n  # note\n\n b " becomes ["a", "b"].
        /// </summary>
        public static List<string> TrimmedInputArray(string inputString)
        {
            var del = "\n";
            var lines = inputString.Split(new string[] { del }, System.StringSplitOptions.None);
            var result = new List<string>();
            foreach (var line in lines)
            {
                var trimmed = line.Trim();
                if (trimmed.Length > 0 && !trimmed.StartsWithInvariant("#"))
                {
                    result.Add(trimmed);
                }
            }
            return result;
        }

        public PatternExpressionGenerator(string inputString)
        {
            var goodLines = TrimmedInputArray(inputString);
            var count = goodLines.Count;
            // The input must contain a "%%" line; if it does not, IndexOf returns -1 and GetRange
            // throws ArgumentOutOfRangeException.
            var index = goodLines.IndexOf("%%");
            // The constants take index lines, so every line before "%%" is included
            // among them.
            var constants = goodLines.GetRange(index: 0, count: index);
            var levels = goodLines.GetRange(index + 1, goodLines.Count - (index + 1));
            var r = new ConstantExpressionRandomizer(constants);
            ConstantRandomizer = r;
            var levelGenerators = new List<PatternExpressionGeneratorForOneLevel>();
            LevelExpressionGenerators = levelGenerators;
            PatternExpressionGeneratorForOneLevel currentLevel = null;
            int currentLevelIndex = -1;
            foreach (var line in levels)
            {
                // A "Level" line closes the previous group and opens a new one named by that line.
                if (line.StartsWithInvariant("Level"))
                {
                    if (currentLevel != null)
                    {
                        levelGenerators.Add(currentLevel);
                    }
                    currentLevelIndex++;
                    currentLevel = new PatternExpressionGeneratorForOneLevel(line);
                }
                else
                {
                    // Lines after "%%" but before the first "Level" line belong to no group and
                    // are dropped.
                    currentLevel?.AddLine(line);
                }
            }
            levelGenerators.Add(currentLevel);
        }

        string RandomRawPattern(int level)
        {
            return LevelExpressionGenerators[level].GetRandomLine();
        }

        /// <summary>
        /// Expands each "( fLevel&lt;digits&gt; )" marker once per pass. For "( fLevel01 )":
        /// found=0 and start=8, ')' is at 11, the substring is "01", removeCount=8, and the text
        /// becomes "( P )" with P a random pattern from a decoded level.
        /// </summary>
        string PreprocessPattern(string rawPattern, int maxDepth)
        {
            // Step 1: Pseudo-expanding brackets.
            // (fLevel0) turns into a function from level 0.
            // Later, that function may take on more intricate forms; it may have level 1 functions inside it.

            int index = 0;
            int found;
            string WhatIWantToFind = "( fLevel";
            int WhatIWantToFindLength = WhatIWantToFind.Length;
            string safeResult = rawPattern;
            while (index < safeResult.Length)
            {
                found = safeResult.IndexOf(WhatIWantToFind, index, System.StringComparison.Ordinal);
                if (found == -1) break;
                var start = found + WhatIWantToFindLength;
                int endOfSubstring = safeResult.IndexOf(')', start);
                if (endOfSubstring == -1)
                {
                    // This means that we have unmatched parentheses.
                    CommonDebug.UnexpectedInputBreakpoint();
                    break;
                }
                // The length excludes the character just before ')', which the patterns expect to
                // be the separating space.
                var substring = safeResult.Substring(start, endOfSubstring - start - 1);
                var decodedLevels = BitArrayAdditions.Decode(substring);
                var randomLevel = decodedLevels.RandomOnIndex();
                if (randomLevel == -1)
                {
                    CommonDebug.UnexpectedInputBreakpoint();
                }
                var newRawPattern = RandomRawPattern(randomLevel);
                int removeCount = endOfSubstring - found - 2 - 1;
                safeResult = safeResult.Remove(found + 2, removeCount);
                safeResult = safeResult.Insert(found + 2, newRawPattern);
                // Scanning resumes after the inserted pattern, so markers inside it are expanded
                // in the next pass, not this one.
                index = found + 2 + newRawPattern.Length;
            }

            // Recursion stops when a pass changes nothing or the depth budget runs out, which caps
            // nesting at maxDepth passes.
            if (safeResult == rawPattern || maxDepth == 1)
            {
                return safeResult;
            }
            // Texts remain unenclosed.
            // We need to recursively do in more levels.
            safeResult = PreprocessPattern(safeResult, maxDepth - 1);
            return safeResult;
        }

        public TokenExpression RandomExpression(int level)
        {
            string randomPattern = RandomRawPattern(level);
            string evaluated = PreprocessPattern(randomPattern, 5);
            // Keys are space separated; repeated spaces produce no empty keys.
            List<string> tokens = evaluated.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            ConstantExpressionRandomizer constantRandomizer = ConstantRandomizer;
            int count = tokens.Count;
            TokenExpression result = new TokenExpression();
            ITreeToken ignoreMe = null;
            for (int i = 0; i < count; i++)
            {
                var key = tokens[i];
                // Null means the key is not a constant name, so the key itself is parsed as
                // tokens.
                var constantExpression = constantRandomizer.RandomConstantForKey(key);
                if (constantExpression == null)
                {
                    // Interpret this as a series of tokens.
                    var unwrappedTokens = new List<ITreeToken>();
                    ManualFileParser.ParseToken(key, unwrappedTokens);
                    foreach (var unwrapped in unwrappedTokens)
                    {
                        // An ADD token is held back and inserted only before the next token, so an
                        // ADD at the very end of the pattern is never added.
                        if (unwrapped.TokenType == TreeTokenType.ADD)
                        {
                            ignoreMe = unwrapped;
                            continue;
                        }

                        if (ignoreMe != null)
                        {
                            result.InsertTokenAtCursorPosition(ignoreMe);
                            ignoreMe = null;
                        }
                        result.InsertTokenAtCursorPosition(unwrapped);
                    }
                }
                else
                {
                    foreach (var unwrapped in constantExpression)
                    {
                        // A held-back ADD is dropped when the constant starts with SUBTRACT: "x +
                        // c" with c giving [-, 3] becomes "x-3", while c giving [2] becomes "x+2".
                        if (unwrapped.TokenType != TreeTokenType.SUBTRACT)
                        {
                            if (ignoreMe != null)
                            {
                                result.InsertTokenAtCursorPosition(ignoreMe);
                            }
                        }
                        ignoreMe = null;
                        result.InsertTokenAtCursorPosition(unwrapped);
                    }
                }
                // Each key's tokens must follow the previous ones, wherever insertion left the
                // cursor.
                result.MoveCursorToEnd();
            }
            return result;
        }

        public List<string> GetLevelNames()
        {
            var levelExpressionGenerators = LevelExpressionGenerators;
            var result = new List<string>();
            foreach (var generator in levelExpressionGenerators)
            {
                string levelname = generator.LevelName;
                result.Add(levelname);
            }
            return result;
        }

        /// <summary>
        /// Levels are indexed from zero, so valid level arguments run from 0 to this value.
        /// </summary>
        public int MaximumLevel => LevelExpressionGenerators.Count - 1;
    }
}
