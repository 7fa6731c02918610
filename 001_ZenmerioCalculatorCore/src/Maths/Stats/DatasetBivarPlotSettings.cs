using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	/// <summary>
	/// How two columns of a dataset are plotted against each other (scatter plot): which columns,
	/// the dot size, the regression drawn through the points and the user's own trend guess.
	/// </summary>
	public class DatasetBivarPlotSettings : DictionaryOperationTarget
	{
		public const string IDataColumnXKey = "BivarColumnX";
		public const string IDataColumnYKey = "BivarColumnY";
		public const string UserDotSizeSettingKey = "DotSize";
		public const string RegressionTypeKey = "RegressionType";
		public const string RegressionPolynomialDegreeKey = "RegressionPolynomialDegree";
		public const string TrendGuessKey = "TrendGuess";
		public const string TrendGuessIsOnKey = "TrendGuessIsOn";
		public const int DefaultRegressionPolynomialDegree = 2;

		public int IDataColumnX { get; set; }
		public int IDataColumnY { get; set; }
		public int UserDotSizeSetting { get; set; }
		public RegressionType RegressionType { get; set; }
		public int RegressionPolynomialDegree { get; set; }

		/// <summary>
		/// A y = f(x) the user types to compare with the points.
		/// </summary>
		public UserEquation TrendGuess { get; set; }

		public DatasetBivarPlotSettings()
		{
			IDataColumnY = 1;
			UserDotSizeSetting = DotStatics.DefaultDotSizeUserSetting;
			RegressionPolynomialDegree = DefaultRegressionPolynomialDegree;
			TrendGuess = new UserEquation("y", "x", EquationsTabModes.Function);
		}

		public float DotRadiusCM()
		{
			return DotStatics.DotRadiusCM(UserDotSizeSetting);
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			IDataColumnX = op.PerformInt(IDataColumnX, IDataColumnXKey, 0);
			IDataColumnY = op.PerformInt(IDataColumnY, IDataColumnYKey, 1);
			UserDotSizeSetting = op.PerformInt(UserDotSizeSetting, UserDotSizeSettingKey, DotStatics.DefaultDotSizeUserSetting);
			RegressionType = (RegressionType)op.PerformInt((int)RegressionType, RegressionTypeKey, (int)RegressionType.None);
			RegressionPolynomialDegree = op.PerformInt(RegressionPolynomialDegree, RegressionPolynomialDegreeKey, DefaultRegressionPolynomialDegree);
			var guess = TrendGuess.Expression;
			var encoding = guess.Encoding;
			var performed = op.PerformString(encoding, TrendGuessKey, () => "");
			// A load brings another encoding; the same expression object is kept, as the trend
			// guess row edits it in place.
			if (performed != encoding)
			{
				guess.BecomeClone(performed);
			}
			TrendGuess.IsOn = op.PerformBool(TrendGuess.IsOn, TrendGuessIsOnKey, true);
		}
	}
}
