using System;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidSystem;
using Xunit;
using static Zenmerio.Tests.Contexts.SystemProgram;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Droid {
	/// <summary>
	/// The pro upgrade and the paid reference subject through the app's purchase path, with the
	/// billing stand-in answering unpaid until the test itself marks a product bought.
	/// </summary>
	[Collection("Android")]
	public class BillingTests {
		/// <summary>The paid reference subject's product id: the Id of its meta (Json.SpecialRelativityMeta.json).</summary>
		const string SpecialRelativity = "5A0C3E1F8B7D2A41";

		static bool Shows(Device device, string text) => device.Frame.Texts.Any(t => t.Text == text);

		/// <summary>The screen's list scrolled to the given pixels from its top, as a finger's drag would.</summary>
		static void ScrollTo(Device device, int pixels) {
			device.Settle();
			ScrollList(device.Window.View, pixels);
			device.Settle();
		}

		static void ScrollList(Android.Views.View view, int pixels) {
			if (view is Android.Widget.ScrollView list)
				list.ScrollTo(0, pixels);
			else if (view is Android.Views.ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					ScrollList(group.GetChildAt(i), pixels);
		}

		static string DataRoot;

		static void WithApp(Action<Device> run) {
			using (var app = new SystemProgram()) {
				DataRoot = app.DataRoot;
				run(app.Phone);
			}
		}

		/// <summary>
		/// Unpaid, Purchase leaves the offer and the app free; bought, the same tap delivers the
		/// upgrade and the open screens take it at once (the i key, the Keyboard Type row); the
		/// next start finds it bought, with the matrix keypad chosen there.
		/// </summary>
		[Fact]
		public void PurchaseDeliversTheProUpgradeOnlyOnceBought() {
			WithApp(device => {
				Assert.False(Shows(device, ".i"));
				Steps(device, "tap func", "tap Pro upgrade", "tap Purchase");
				Assert.True(Shows(device, "No thanks"));
				Steps(device, "tab Settings");
				ScrollTo(device, 700);
				Assert.True(Shows(device, "Keyboard"));
				Assert.False(Shows(device, "Keyboard Type"));

				Billing.AppStore.MarkBought("pro_upgrade");
				Steps(device, "tab Calculator", "tap Purchase", "tap No thanks");
				Assert.False(Shows(device, "Pro upgrade"));
				Steps(device, "back");
				Assert.True(Shows(device, ".i"));
				Steps(device, "tab Settings");
				ScrollTo(device, 700);
				Steps(device, "tap Keyboard Type", "wait 600", "tap Matrices", "wait 600");
				device.Quit();
				// As the system program does, the process outlives the activity until its saves end.
				Thread.Sleep(1000);

				CalculatorApp.NewProcess();
				var restarted = Device.Start("com.zenmerio.freegraphingcalculator", DataRoot);
				for (int i = 0; i < 50 && !Shows(restarted, "A"); i++)
					Thread.Sleep(100);
				foreach (var key in new[] { "A", "B", "C", "D", "list", ".i" })
					Assert.True(Shows(restarted, key), key);
				restarted.Quit();
			});
		}

		/// <summary>
		/// The paid subject's row shows only once it is bought; its purchase screen thanks for it and delivers it,
		/// downloaded from the store, and the row then opens the subject.
		/// </summary>
		[Fact]
		public void BoughtReferenceSubjectIsDeliveredAndOpens() {
			Billing.AppStore.MarkBought(SpecialRelativity);
			CalculatorApp.ForgetReferenceRoot();
			var hosts = Environment.GetEnvironmentVariable("ANDROID_HOSTS");
			using (var store = new Servers.ReferenceStore(Path.Combine(AppContext.BaseDirectory, "Packages")))
				try {
					Environment.SetEnvironmentVariable("ANDROID_HOSTS", "reference-store.example=" + store.Address);
					WithApp(device => {
						Steps(device, "tab Reference");
						Assert.True(Shows(device, "Special relativity"));
						// The row's target is ready once the installed packages are read: a post-startup
						// task the app runs some seconds after the start, run here at once.
						if (!ReferenceModel.UncompressedLoaded.IsSet)
							ReferenceModel.Launch();
						Thread.Sleep(100);
						device.Settle();
						Steps(device, "tap Special relativity");
						// Its own purchase screen, bought: the subject's thank-you (it showed the pro upgrade's offer).
						Assert.True(Shows(device, "the Special relativity"));
						for (int i = 0; i < 100 && !ReferenceModel.KnownMetas.Any(m => m.Id == SpecialRelativity); i++)
							Thread.Sleep(100);
						Steps(device, "back", "wait 600", "tap Special relativity");
						for (int i = 0; i < 50 && !Shows(device, "Time dilation"); i++)
							Thread.Sleep(100);
						Assert.True(Shows(device, "Time dilation"));
					});
				} finally {
					Environment.SetEnvironmentVariable("ANDROID_HOSTS", hosts);
				}
		}
	}
}
