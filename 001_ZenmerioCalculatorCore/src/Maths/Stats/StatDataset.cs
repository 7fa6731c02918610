/*
 * Holds a statistics table as a list of columns of token expressions, plus an optional entered
 * title. Json does not write the columns; the Data property renders them as aligned text through
 * HumanFriendlyCopy and rebuilds them from text through LoadEncodedData, and dictionary operations
 * carry the dataset as that same text. Asking for a cell beyond the grid can create columns with
 * default titles, while read paths give null or empty strings for missing cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Zenmerio.Calculator.Core.Maths.Stats
{
    [JsonObject(MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.All)]
    public class StatDataset : DictionaryOperationTarget
    {
        public const string DataKey         = "Data";
        public const string EnteredTitleKey = "EnteredTitle";

        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            // Data is handled before EnteredTitle because loading Data goes through Reset, which
            // clears the title; this order lets the title assigned afterwards survive.
            var data     = op.PerformWrappedString(Data,         DataKey        , () => "");
            // Setting Data rebuilds every column (each with a new population mean), so a save, or a
            // load of the same text, keeps the columns.
            if (data != Data)
                Data     = data;
            EnteredTitle = op.PerformString       (EnteredTitle, EnteredTitleKey, () => "");
        }

        [JsonProperty]
        public string Data
        {
            // Reading Data builds the text from the current columns each time, and assigning it
            // replaces every column and clears EnteredTitle.
            get  => this.HumanFriendlyCopy();
            set => this.LoadEncodedData(value);
        }

        /// <summary>
        /// Newtonsoft honours ShouldSerialize methods, so Columns is left out of the Json and comes
        /// back only through the Data text.
        /// </summary>
        public bool ShouldSerializeColumns() => false;
        [JsonProperty]
        public List<StatDatasetColumn> Columns { get; set; }

        private string _EnteredTitle { get; set; }
        [JsonProperty]
        public string EnteredTitle
        {
            get =>  _EnteredTitle;
            set => _EnteredTitle = value;
        }

        /// <summary>
        /// Not serialized: it is set by the constructor and used by GetTitle when no title has been
        /// entered.
        /// </summary>
        public string DefaultTitle { get; set; }

        public void Reset()
        {
            Columns.Clear();
            EnteredTitle = "";
        }

        [JsonConstructor]
        public StatDataset() : this("")
        {
        }

        public StatDataset(string defaultTitle)
        {
            DefaultTitle = defaultTitle;
            Columns = new List<StatDatasetColumn>();
        }

        /// <summary>
        /// Pads the list with default titles up to minColumns, so a grid wider than the data still
        /// has a header for every column. With 2 columns and minColumns 4, the last two entries are
        /// default titles.
        /// </summary>
        public List<string> GetAllColumnTitles(int minColumns)
        {
            int count = System.Math.Max(Columns.Count, minColumns);
            var answer = new List<string>();
            for (int i = 0; i < count; ++i)
            {
                string title = GetColumnTitle(i);
                answer.Add(title);
            }
            return answer;
        }

        public string GetTitle()
        {
            string answer = EnteredTitle;
            if (string.IsNullOrEmpty(answer))
            {
                answer = DefaultTitle;
            }
            return answer;
        }

        /// <summary>
        /// Returns null both when the column index is past the end and when that column has no
        /// datum at the row; breakOnFailure only adds a debug breakpoint call.
        /// </summary>
        private TokenExpression GetExistingDatum(int columnIndex, int rowIndex, bool breakOnFailure)
        {
            TokenExpression answer = null;
            var cache = Columns;
            if (cache.Count > columnIndex) //could have correct column size and too small row size
            {
                answer = cache[columnIndex].GetExistingDatum(rowIndex);
            }
            if (answer == null)
            {
                if (breakOnFailure)
                {
                    CommonDebug.InvalidOperationBreakpoint();
                }
            }
            return answer;
        }

        /// <summary>
        /// StringFactory turns the index into a capitalized name, giving titles of the form "Column
        /// " plus that name.
        /// </summary>
        private static string DefaultColumnTitle(int columnIndex)
        {
            string letter       = StringFactory.CapitalizedNameForIndex(columnIndex);
            string defaultTitle = "Column " + letter;
            return defaultTitle;
        }

        /// <summary>
        /// Appends empty columns, each titled by its own index, until the requested index exists.
        /// With 1 column, asking for index 3 adds columns 1, 2 and 3. A negative index adds nothing
        /// and the list indexer throws.
        /// </summary>
        public StatDatasetColumn GetOrCreateColumn(int columnIndex)
        {
            var list = Columns;
            while (list.Count <= columnIndex)
            {
                string title         = DefaultColumnTitle(list.Count);
                var    expressions   = new List<TokenExpression>();
                var    statColumn    = new StatDatasetColumn(title, expressions);
                list.Add(statColumn);
            }
            return list[columnIndex];
        }

        /// <returns>The column, or null.</returns>
        public StatDatasetColumn GetColumn(int columnIndex, bool createIfMissing)
        {
            if (createIfMissing)
            {
                return GetOrCreateColumn(columnIndex);
            }
            else
            {
                var cache = Columns;
                if (columnIndex < cache.Count)
                {
                    return cache[columnIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Makes sure the column exists, then leaves the row to the column's own GetDatum.
        /// </summary>
        private TokenExpression GetOrCreateDatum(int columnIndex, int rowIndex)
        {
            StatDatasetColumn column = GetOrCreateColumn(columnIndex);
            TokenExpression   answer = column.GetDatum(rowIndex);
            return answer;
        }

        /// <returns>Data expression, or null if missing and not created</returns>
        public TokenExpression GetDatum(int iColumn, int iRow, bool createIfMissing)
        {
            TokenExpression answer;
            if (createIfMissing)
            {
                answer = GetOrCreateDatum(iColumn, iRow);
            }
            else
            {
                answer = GetExistingDatum(iColumn, iRow, false); //If it is missing, it is essentially blank.
            }
            return answer;
        }

        public TokenExpression GetDatum(Point columnAndRow, bool createIfMissing)
        {
            int iColumn = columnAndRow.X;
            int iRow    = columnAndRow.Y;
            return GetDatum(iColumn, iRow, createIfMissing);
        }

        public string GetDisplayString(int iColumn, int iRow)
        {
            // A missing column or row shows as an empty cell, not as an error.
            TokenExpression dataExpression = GetExistingDatum(iColumn, iRow, false);
            string answer;
            if (dataExpression == null) 
            {
                answer = "";
            }
            else
            {
                answer = dataExpression.GetDisplayString();
            }
            return answer;
        }

        /// <summary>
        /// Gives each column's TokenExpressions list in column order; the lists can differ in
        /// length.
        /// </summary>
        public List<List<TokenExpression>> GetAllData()
        {
            List<StatDatasetColumn> columns = Columns;
            var answer = new List<List<TokenExpression>>();
            foreach (StatDatasetColumn column in columns)
            {
                List<TokenExpression> columnValue = column.TokenExpressions;
                answer.Add(columnValue);
            }
            return answer;
        }

        public StatDatasetColumn this[int columnIndex] => Columns[columnIndex];

        /// <summary>
        /// Indices past the last column get the default title, matching the padding in
        /// GetAllColumnTitles.
        /// </summary>
        public string GetColumnTitle(int iColumn)
        {
            int count = Columns.Count;
            if (iColumn >= count)
            {
                return DefaultColumnTitle(iColumn);
            }
            return this[iColumn].EnteredOrDefaultTitle;
        }

        /// <summary>
        /// An entered title alone makes the dataset non-empty. Otherwise it is empty only when
        /// every column reports empty, so a dataset with no columns is empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (string.IsNullOrEmpty(EnteredTitle))
            {
                foreach (StatDatasetColumn column in Columns)
                {
                    if (!column.IsEmpty())
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public static bool IsNullOrEmpty(StatDataset data)
        {
            if (data != null)
            {
                if (!data.IsEmpty())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
