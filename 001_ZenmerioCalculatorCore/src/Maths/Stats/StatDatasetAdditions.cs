/*
 * Converts a dataset to and from a text grid with one row per line and cells separated by
 * whitespace. HumanFriendlyCopy encodes each column, transposes the columns into rows, trims
 * trailing blanks and aligns the cells. LoadEncodedData reverses this: it treats the first row as
 * titles and decodes every cell into a token expression. Both directions pass each cell through
 * the HumanFriendlyXToEmpty escaping.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using System;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    internal static class StatDatasetAdditions
    {
        /// <summary>
        /// Columns can be ragged, so the row count is the length of the longest column; a dataset
        /// with no columns gives 0.
        /// </summary>
        public static int NRows(this StatDataset data)
        {
            int answer = 0;
            foreach (StatDatasetColumn column in data.Columns)
            {
                int columnRows = column.TokenExpressions.Count;
                answer = System.Math.Max(answer, columnRows);
            }
            return answer;
        }

        public static string HumanFriendlyCopy(this StatDataset data)
        {
            var encodedColumns = data.Columns.Select(c => c.EncodedData());
            // The transpose takes "" as the filler where a column is shorter than the others.
            List<List<string>> trueDataMatrix = encodedColumns.ListTranspose(() => "");
            foreach (var row in trueDataMatrix)
            {
                // Trailing empty cells in each row, then trailing empty rows, are dropped so the
                // text ends at the last real value.
                while (row.Count > 0 && string.IsNullOrEmpty(row.Last()))
                {
                    row.RemoveAt(row.Count - 1);
                }
            }
            while (trueDataMatrix.Count > 0 && trueDataMatrix.Last().Count == 0)
            {
                trueDataMatrix.RemoveAt(trueDataMatrix.Count - 1);
            }
            var escaping     = CustomEscapings.HumanFriendlyXToEmpty;
            var subList      = trueDataMatrix.NestedApply(str => escaping.Escape(str)).ToNestedList();
            // Each column's width is its longest escaped cell, so SpaceSeparatedCombine can line
            // the cells up; a shorter row uses only the leading widths.
            var columnWidths = new List<int>();
            foreach (List<string> row in subList)
            {
                for (int i = 0; i < row.Count; ++i)
                {
                    int width = row[i].Length;
                    if (columnWidths.Count <= i)
                    {
                        columnWidths.Add(width);
                    }
                    else
                    {
                        if (width > columnWidths[i])
                        {
                            columnWidths[i] = width;
                        }
                    }
                }
            }
            string answer   = "";
            bool   isFirst = true;
            foreach (List<string> row in subList)
            {
                if (isFirst) 
                {
                    isFirst = false;
                }
                else
                {
                    // Rows are joined with a bare newline, with none after the last row.
                    answer += "\n";
                }
                string line = row.SpaceSeparatedCombine(columnWidths);
                answer += line;
            }
            return answer;
        }

        /// <summary>
        /// Makes a cell decode as a string by adding a leading and a trailing quote where either is
        /// missing: abc becomes "abc", and "abc gets only the closing quote.
        /// </summary>
        static string WrapInQuotes(string s)
        {
            string answer = s;
            if (answer != "x" && !string.IsNullOrWhiteSpace(answer)) //"x" and whitespace are used for spacing cases
            {
                var quote = "\"";
                if (!answer.StartsWith(quote))
                {
                    answer = quote + answer;
                }
                if (!answer.EndsWithInvariant(quote))
                {
                    answer = answer + quote;
                }
            }
            return answer;
        }

        public static void LoadEncodedData(this StatDataset dataset, string encodedData)
        {
            // Reset wipes the columns and the entered title before any text is read.
            dataset.Reset();
            string[]  encodedDataLines = encodedData.SplitIntoLines();
            var encodedDatumMatrix     = new List<string[]>();
            var whitespaceDelimiters   = "\r\n\t ".ToCharArray();
            foreach (string encodedLine in encodedDataLines)
            {
                // Empty entries are removed, so a run of whitespace counts as a single separator.
                string[] encodedColumns = encodedLine.Split(whitespaceDelimiters, StringSplitOptions.RemoveEmptyEntries);
                encodedDatumMatrix.Add(encodedColumns);
            }
            var escaping              = CustomEscapings.HumanFriendlyXToEmpty;
            List<IEnumerable<string>> encodedDatumList = encodedDatumMatrix.NestedApply(s => escaping.Unescape(s)).ToList();
            // The first row is a title row if any of its cells holds a string token, decodes to
            // nothing, or is blank; in that case every cell in it is quoted so that it decodes as
            // a string.
            bool needsFirstRowReplacement = false;
            IEnumerable<string>       firstRow = encodedDatumList.FirstOrDefault();
            if (firstRow != null)
            {
                foreach (string encodedDatum in firstRow)
                {
                    if (!string.IsNullOrWhiteSpace(encodedDatum))
                    {
                        var potentialResult = TokenExpression.Decode(encodedDatum);
                        if (potentialResult.Any(token => token.IsString()))
                        {
                            needsFirstRowReplacement = true;
                        }
                        if (potentialResult.IsEmpty)
                        {
                            needsFirstRowReplacement = true;
                        }
                    }
                    else
                    {
                        needsFirstRowReplacement = true;
                    }
                }
            }
            if (needsFirstRowReplacement)
            {
                encodedDatumList[0] = encodedDatumList[0].Select(s => WrapInQuotes(s));
            }
            else if (encodedDatumList.IsEmptyEnumerable() || !encodedDatumList[0].IsEmptyEnumerable())
            {
                encodedDatumList.Insert(0, Enumerable.Empty<string>());
            }
            var encodedDatumMatrix2 = encodedDatumList.ListTranspose(() => "");
            int iColumn             = 0;
            foreach (IEnumerable<string> encodedColumn in encodedDatumMatrix2)
            {
                var columnList = dataset.GetColumn(iColumn, true).TokenExpressions;
                foreach (string encodedDatum in encodedColumn)
                {
                    // Number commas are removed before decoding. A cell that decodes to nothing
                    // still takes its place, so the rows stay aligned.
                    var tokenExpression = TokenExpression.Decode(encodedDatum.RemoveNumberCommas());
                    columnList.Add(tokenExpression);
                }
                ++iColumn;
            }
        }
    }
}
