/*
 * Row and column counts, with -1 in both marking an invalid size.
 */
namespace Zenmerio.Common
{
	public class NRowsColumns
	{
		public int NRows { get; set; }
		public int NColumns { get; set; }

		public NRowsColumns (
			int nRows,
			int nColumns
		)
		{
			this.NRows = nRows;
			this.NColumns = nColumns;
		}

		/// <summary>
		/// A negative row count is never square, so Invalid's -1 by -1 reports false.
		/// </summary>
		public bool IsSquare {
			get {
				bool result = false;
				if (NRows >= 0) {
					result = NRows == NColumns;
				}
				return result;
			}
		}

		public bool IsValid {
			get {
				return NRows >= 0 && NColumns >= 0;
			}
		}

		public static NRowsColumns Invalid {
			get { return new NRowsColumns (-1, -1); }
		}

	}
}
