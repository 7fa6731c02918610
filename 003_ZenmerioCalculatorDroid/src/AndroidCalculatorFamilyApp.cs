using System;
using Android.Content;
using Zenmerio.Common;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Purchase;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Android calculator family app.
	/// </summary>
	public class AndroidCalculatorFamilyApp : AndroidApp, IPlatformCalculatorFamilyApp
	{
		public AndroidCalculatorFamilyApp() : base() {		}

		/// <summary>
		/// Gets or sets the calculator ad text.
		/// </summary>
		/// <value>The calculator ad text.</value>
		public string CalculatorAdText { get; set; }

		/// <summary>
		/// Loads the calculator ad text from a string resource.
		/// </summary>
		/// <param name="activity">Android Context.</param>
		public virtual void LoadCalculatorAdText (Context activity)
		{
			AppType appType = AndroidStartupTasks.GetAppType(activity);
			// The resource id is a raw integer, so it must match the generated resource constant
			// of the app being built.
			string adText = activity.Resources.GetString(2131034165);
			// Every "%APPNAME%" is replaced with the capitalized app name; a null resource string
			// leaves the ad text null.
			this.CalculatorAdText = adText == null ? null : adText.Replace("%APPNAME%", this.GetCapitalizedAppName());
		}

		/// <summary>
		/// The base startup runs first, so the app name is set up before the ad text is loaded. The
		/// reference tab reads its packages through the Android reference functions set here.
		/// </summary>
		public override void MainThreadDroidStartup (AppType app, IWindowContext mc, Context droidContext)
		{
			base.MainThreadDroidStartup (app, mc, droidContext);
			CalculatorReferenceFunctions.Current = new AndroidCalculatorReferenceFunctions (droidContext);
			CalculatorReferenceContextFunctions.Current = new AndroidCalculatorReferenceContextFunctions ();
			this.LoadCalculatorAdText (droidContext);
		}

		/// <summary>
		/// The family's apps share the calculator's contact address.
		/// </summary>
		public override string GetContactEmail ()
		{
			return "contact@app.example";
		}

		/// <summary>
		/// Gets the unit converter style this app will use.
		/// </summary>
		/// <returns>The unit converter style.</returns>
		public UnitConverterStyleInfo GetUnitConverterStyle ()
		{
			return UnitConverterStyleInfo.CoreInfo;
		}

		/// <summary>
		/// The calculator family's main window context; missing tables and settings are built by
		/// the window context.
		/// </summary>
		public override IWindowContext CreateMainContext (IStore autosaveStore, IStore initialLoadStore, ITableCache tables, DictionaryOperationTarget mainSettings)
		{
			return CalculatorWindowContexts.Create (autosaveStore, initialLoadStore, tables as TableCache, mainSettings as Settings);
		}

		public override IScrollContentElement GetPurchaseContentElement (ScrollElement parent, IPurchaseScreenContext purchaseContext)
		{
			// The screen's own product (the pro upgrade or a paid reference subject): its text, and
			// the thank-you once its purchase state is Purchased.
			var model = purchaseContext.GetPurchaseModel ();
			var state = model?.GetPurchaseState () == CommonPurchaseState.Purchased ?
				GenericPurchaseElementState.Purchased : GenericPurchaseElementState.NotPurchased;
			return new GenericPurchaseElement (parent, purchaseContext, state, model);
		}

		/// <summary>
		/// The calculator family's post-startup work runs paced on background tasks after the
		/// first screen shows.
		/// </summary>
		public override void LaunchPostStartupTasks (IWindowContext context)
		{
			CorePostStartupTasks.Launch (context);
		}
	}
}
