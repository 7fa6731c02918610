/*
 * Lists each dataset by name from the window model's dataset store, and each row pushes that
 * dataset's screen. Pro builds add a row that opens help text for teachers. The right title
 * button, labelled Mode, pushes a list-pick screen.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class DatasetListContext : WindowModelListScreenContext
	{
		public DatasetListContext(IGetWindowModel source) : base(source)
		{}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			const string right = "Mode";
			return TitleBarInfos.WithButtons("Datasets", right, null);
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			var ret = new List<IListItem>();
			// The count comes from the static store method, while the names come from the store
			// instance obtained through the window model.
			int n = StatDatasetStore.GetNDatasets();
			StatDatasetStore store = this.GetDatasetStoreViaWM();
			for (int j = 0; j < n; j++)
			{
				string label = store.GetNameForDatasetAtIndex(j);
				// A C# for-loop variable is shared across iterations, so capturing j directly
				// would give every row the final value n; ji gives each lambda its own index.
				int ji = j;
				IListItem item = ListItems.PushContext<WindowModelListScreenContext>(label, (parent) => CalculatorScreenContexts.DatasetScreenContext(parent, ji));
				ret.Add(item);
			}
			if (CalculatorFamilyAppType.CurrentCalculatorFamilyApp.IsProVersion)
			{
				ret.Add(ListItems.PushContext("Stats teachers", () => TextScreenContexts.FromAppProvider("Help.StatsTeachers.txt", new string[] { "Stats teachers" })));
			} 
			return ret;
		}

		public override void RightButtonPressed()
		{
			ListPickContext lpc = ListScreenContextFactory.NewEquationsModeListPickContext(this);
			this.Push(lpc);
		}
	}
}
