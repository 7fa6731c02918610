/*
 * Tracks which reload-test page is current. ContentIsCircle starts false, so the square page is
 * shown first. On each pause the page flips if the shared setting is Random, so the next
 * current-context lookup returns the other page.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics {
	/// <summary>
	/// Switches between the square and circle pages; both are built lazily and share one ReloadType
	/// setting that starts as Full.
	/// </summary>
	public class ReloadTestScreenContext : WrapperScreenContext {
		ReloadTestContentScreenContext _CircleContext { get; set; }
		ReloadTestContentScreenContext _SquareContext { get; set; }

		/// <summary>
		/// The same store object is handed to both pages, so a change made on either page is what
		/// OnPause reads.
		/// </summary>
		GenericPropertyStore<ReloadType> ReloadTypeProperty { get; set; } = new ConcreteGenericPropertyStore<ReloadType>(ReloadType.Full, null);

		ReloadTestContentScreenContext GetCircleContext() {
			if (_CircleContext == null)
				_CircleContext = new ReloadTestCircleContext(ReloadTypeProperty);
			return _CircleContext;
		}

		ReloadTestContentScreenContext GetSquareContext() {
			if (_SquareContext == null)
				_SquareContext = new ReloadTestSquareContext(ReloadTypeProperty);
			return _SquareContext;
		}

		bool ContentIsCircle { get; set; }

		public override IScreenContext DoGetCurrentScreenContext() {
			if (!ContentIsCircle)
				return GetSquareContext();
			return GetCircleContext();
		}

		ReloadType ReloadTypeNextReload => ReloadTypeProperty.Value;

		public override void OnPause() {
			base.OnPause();
			// The setting is read at pause time; any other ReloadType keeps the same page.
			if (ReloadTypeNextReload == ReloadType.Random)
				ContentIsCircle = !ContentIsCircle;
		}
	}
}
