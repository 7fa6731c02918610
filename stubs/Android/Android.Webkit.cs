// Stand-in for Android.Webkit: a WebView that keeps the HTML (and base URL) it was given and draws the
// page's text (tags dropped, entities decoded) wrapped to its width; its settings are kept as given.
using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public enum CacheModes
	{
		Default = -1,
		Normal = 0,
		CacheElseNetwork = 1,
		NoCache = 2,
		CacheOnly = 3,
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool AllowContentAccess { get; set; } = true;
		public bool AllowFileAccess { get; set; } = true;
		public bool AllowFileAccessFromFileURLs { get; set; }
		public bool AllowUniversalAccessFromFileURLs { get; set; }
		public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
		public bool JavaScriptEnabled { get; set; }
		public bool LoadsImagesAutomatically { get; set; } = true;
		public CacheModes CacheMode { get; set; } = CacheModes.Default;
	}

	public class WebView : View
	{
		public WebView (Context context) : base (context) { }
		public WebView (Context context, IAttributeSet attrs) : base (context, attrs) { }

		public WebSettings Settings { get; } = new WebSettings ();
		public string Html { get; private set; }
		public string BaseUrl { get; private set; }
		public string Url { get; private set; }
		public string MimeType { get; private set; }

		/// <summary>
		/// The encoding argument is ignored here, and so are styles, images and layout; only the
		/// text of the HTML is kept, while Android's WebView renders the page.
		/// </summary>
		public void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			BaseUrl = baseUrl;
			Url = historyUrl ?? baseUrl;
			Html = data;
			MimeType = mimeType;
			RequestLayout ();
			Invalidate ();
		}

		public void LoadData (string data, string mimeType, string encoding) => LoadDataWithBaseURL (null, data, mimeType, encoding, null);

		/// <summary>
		/// Nothing is fetched here: the page is left blank with no text, whereas Android's WebView
		/// loads and shows the page at the URL.
		/// </summary>
		public void LoadUrl (string url)
		{
			Url = url;
			Html = null;
			Invalidate ();
		}

		/// <summary>The text a reader sees: scripts, styles and tags dropped, entities decoded, blanks collapsed.</summary>
		public string VisibleText {
			get {
				if (string.IsNullOrEmpty (Html))
					return string.Empty;
				// Scripts are removed and never run, whatever Settings.JavaScriptEnabled holds,
				// unlike Android's WebView, which runs them when JavaScript is enabled.
				var s = Regex.Replace (Html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				s = Regex.Replace (s, "<(br|p|div|li|tr|h[1-6])[^>]*>", "\n", RegexOptions.IgnoreCase);
				s = Regex.Replace (s, "<[^>]+>", " ");
				s = System.Net.WebUtility.HtmlDecode (s);
				s = Regex.Replace (s, "[ \t\r]+", " ");
				s = Regex.Replace (s, " ?\n[ \n]*", "\n");
				return s.Trim ();
			}
		}

		TextPaint Paint => new TextPaint { TextSize = TypedValue.ApplyDimension (ComplexUnitType.Sp, 16, Context.Resources.DisplayMetrics) };

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int width = ResolveSize (SuggestedMinimumWidth, widthMeasureSpec);
			var layout = new StaticLayout (VisibleText, Paint, Math.Max (1, width), Android.Text.Layout.Alignment.AlignNormal, 1, 0, true);
			SetMeasuredDimension (width, ResolveSize (layout.Height, heightMeasureSpec));
		}

		protected override void OnDraw (Canvas canvas)
		{
			new StaticLayout (VisibleText, Paint, Math.Max (1, Width), Android.Text.Layout.Alignment.AlignNormal, 1, 0, true).Draw (canvas);
		}
	}
}
