using System.Collections.Generic;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Settings of the Table tab, kept in the window's "Tables" table: in Auto mode the inputs run
	/// from StartX in steps of DX for NRows rows; in Ask mode the user types each input
	/// (AskModeSettings).
	/// </summary>
	public class TableSettings : DictionaryOperationTarget
	{
		/// <summary>
		/// The order must match GetTableSettingsModeNames, since pickers cast the index.
		/// </summary>
		public enum TableSettingsMode
		{
			Auto,
			Ask
		}

		public const string ModeKey = "TableMode";
		public const string StartXKey = "TableStartX";
		public const string DXKey = "TableDX";
		public const string NRowsKey = "TableNRows";
		public const string AskModeKey = "AskMode";

		public const int DefaultNRows = 111;
		public const int MaxAllowedRows = 1000;

		public TableSettingsMode Mode { get; set; }

		private double _StartX;
		public double StartX
		{
			get { return _StartX; }
			set { _StartX = value; ClearCache(); }
		}

		private double _DX;
		public double DX
		{
			get { return _DX; }
			set { _DX = value; ClearCache(); }
		}

		private int _NRows;
		public int NRows
		{
			get { return _NRows; }
			set { _NRows = value; ClearCache(); }
		}

		public AskModeTableSettings AskModeSettings { get; set; } = new AskModeTableSettings();

		private List<double> _XValues;

		/// <summary>
		/// The Auto mode inputs StartX, StartX + DX, ... (NRows of them), built on first read after
		/// a change.
		/// </summary>
		public List<double> XValues
		{
			get
			{
				if (_XValues == null)
				{
					var values = new List<double>(NRows);
					for (int i = 0; i < NRows; i++)
					{
						values.Add(StartX + i * DX);
					}
					_XValues = values;
				}
				return _XValues;
			}
		}

		public TableSettings(IFlexibleDictionary table)
		{
			LoadFromTable(table);
		}

		public void ClearCache()
		{
			_XValues = null;
		}

		public void LoadFromTable(IFlexibleDictionary table)
		{
			LoadFromTable(table, true);
		}

		public static List<string> GetTableSettingsModeNames()
		{
			return new List<string> { "Auto", "Ask" };
		}

		public static int GetMaxAllowedRows()
		{
			return MaxAllowedRows;
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			Mode = (TableSettingsMode)op.PerformInt((int)Mode, ModeKey, (int)TableSettingsMode.Auto);
			StartX = op.PerformDouble(StartX, StartXKey, 0);
			DX = op.PerformDouble(DX, DXKey, 1);
			NRows = op.PerformInt(NRows, NRowsKey, DefaultNRows);
			if (recursive)
			{
				op.PerformNested(AskModeKey, AskModeSettings, recursive);
			}
		}
	}
}
