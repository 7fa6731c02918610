/*
 * Lists the regression choices for a bivariate plot: none, least squares, degree 2 and 3
 * polynomials, exponential, power, and degrees 4 to 10 under their own section. Picking a row
 * writes the choice into the shared PlotSettings, posts StatsTypeSettingsDidChange, reloads so the
 * check mark moves, and pops back. The current choice is marked with AccessoryType.Other.
 */
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Navigation;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
	internal class RegressionSettingsContext : AbstractCalculatorSettingsScreenContext
	{
		public DatasetBivarPlotSettings PlotSettings { get; set; }

		public RegressionSettingsContext(IGetWindowModel model, DatasetBivarPlotSettings settings) : base(model)
		{
			this.PlotSettings = settings;
		}

		/// <summary>
		/// Each row captures its own regression value. The pop flag decides whether the screen
		/// closes right after the choice; every caller passes true.
		/// </summary>
		private IListItem GetItem(string text, RegressionType regression, bool pop)
		{
			var item = ListItems.Text(text);
			var action = ContextActions.Concrete<RegressionSettingsContext>(context =>
			{
				context.PlotSettings.RegressionType = regression;
				// The Plot Settings rows show the regression picked.
				WJNotificationCenter.DefaultCenter.Post(NotificationKey.StatsTypeSettingsDidChange);

				this.Reload();

				// Pops at once, while polynomial rows pop only after SlightDelay.
				if (pop) context.Pop(false);

			});

			item.SetSelectionAction(action);

			if (regression == this.PlotSettings.RegressionType)
			{
				item.SetAccessoryType(AccessoryType.Other);
			}

			return item;
		}

		/// <summary>
		/// All polynomial rows share one RegressionType, so the degree is also written, and both
		/// must match for the check mark. For example, degree 3 is checked only when the type is
		/// Polynomial and the degree is 3.
		/// </summary>
		private IListItem GetPolynomialItem(int degree)
		{
			var settings = this.PlotSettings;

			var item = ListItems.Selectable(PolynomialNames.PolynomialDegreeName(degree, true), () =>
			{
				settings.RegressionType = RegressionType.Polynomial;

				settings.RegressionPolynomialDegree = degree;
				WJNotificationCenter.DefaultCenter.Post(NotificationKey.StatsTypeSettingsDidChange);

				this.Reload();

				// Pop is deferred with SlightDelay, after the reload has run.
				this.SlightDelay(() => this.Pop(false));

			});

			if (settings.RegressionType == RegressionType.Polynomial && settings.RegressionPolynomialDegree == degree)
			{
				item.SetAccessoryType(AccessoryType.Other);
			}

			return item;
		}

		private IListItem GetPowerItem()
		{
			return this.GetItem("Power", RegressionType.Power, true);
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			yield return this.GetItem("None", RegressionType.None, true);
			yield return this.GetItem("Least squares (standard)", RegressionType.LeastSquares, true);
			yield return this.GetPolynomialItem(2);
			yield return this.GetPolynomialItem(3);
			yield return this.GetItem("Exponential", RegressionType.Exponential, true);
			yield return this.GetPowerItem();
			yield return ListItems.SectionTitle("Higher degree polynomials");
			yield return ListItems.TextWithHint("Higher degree polynomials are frequently a bad idea statistically, but they can be useful for math.", "i.e. fit a polynomial to a list of points");

			// Degrees 4 through 10 inclusive, which gives seven rows.
			for (int i = 4; i <= 10; i++)
			{
				yield return this.GetPolynomialItem(i);
			}
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new[] { "Regression", });
		}
	}
}
