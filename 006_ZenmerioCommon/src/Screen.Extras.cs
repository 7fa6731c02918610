namespace Zenmerio.Common
{
	/// <summary>
	/// The per-screen objects other parts hang on a screen: layout extras and the shared
	/// full-screen window.
	/// </summary>
	public abstract partial class Screen
	{
		ScreenExtras _Extras { get; set; }

		/// <summary>
		/// Created on first read.
		/// </summary>
		public ScreenExtras Extras
		{
			get
			{
				if (_Extras == null)
				{
					_Extras = new ScreenExtras();
				}
				return _Extras;
			}
		}

		FullScreenWindow _SharedFullScreenWindow { get; set; }

		/// <summary>
		/// The one window covering this whole screen, created on first call.
		/// </summary>
		public FullScreenWindow SharedFullScreenWindow()
		{
			if (_SharedFullScreenWindow == null)
			{
				_SharedFullScreenWindow = new FullScreenWindow(this);
			}
			return _SharedFullScreenWindow;
		}
	}
}
