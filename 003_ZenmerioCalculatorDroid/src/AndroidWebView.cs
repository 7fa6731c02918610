/*
 * Shows a model's HTML in a web view that may read local files and run JavaScript. The HTML is
 * fetched from the model once, in the constructor. Its backslash image paths are rewritten and it
 * is loaded against the asset folder as base URL. Later model changes are not reloaded, and
 * invalidation is ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Android.Content;
using Android.Views;
using Android.Webkit;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidWebView : WebView, INativeElement, IHTML
	{
		public static bool first = false;

		public AndroidWebView(Context context, IHTML element) : base (context) {
			WebElement = element;
			this.Settings.AllowContentAccess = true;
			this.Settings.AllowFileAccess = true;
			this.Settings.AllowFileAccessFromFileURLs = true;
			this.Settings.AllowUniversalAccessFromFileURLs = true;
			this.Settings.JavaScriptCanOpenWindowsAutomatically = true;
			this.Settings.LoadsImagesAutomatically = true;
			this.Settings.JavaScriptEnabled = true;
			this.Settings.CacheMode = CacheModes.CacheElseNetwork;

			var text = GetHtml ();

			{
				var from = "Content\\images\\";
				var from2 = "Content\\Images\\";
				var to = "Images/";
				text = text.Replace (from, to);
				text = text.Replace (from2, to);
			}

			this.LoadDataWithBaseURL ("file:///android_asset/", text, "text/html", "UTF-8", null);
		}

		public IHTML WebElement{ get; set; }

		public string GetHtml(){
			var html = WebElement.GetHtml ();
			return html;
		}

		/// <summary>
		/// Leaves WebElement in place.
		/// </summary>
		public void ClearModel() {
		}

		protected override void OnDetachedFromWindow ()
		{
			base.OnDetachedFromWindow ();
		}

		/// <summary>
		/// Always makes a new view for the model and appends it to the parent.
		/// </summary>
		public static AndroidWebView GetOrCreate(ViewGroup parent, IHTML model) {
			var view = new AndroidWebView (parent.Context, model);
			parent.AddView (view);
			return view;
		}

		public IEnumerable<INativeElement> GetNativeElementChildren ()
		{
			return new List<INativeElement> ();
		}

		public IElement GetModel ()
		{
			// A model that is not an IElement gives null.
			var m = WebElement as IElement;
			return m;
		}

		public RectangleF GetArranged ()
		{
            return this.GetAndroidArranged();
		}

		void IInvalidate.Invalidate (InvalidationType type)
		{
		}

		public InvalidationType PendingInvalidations {
			get;
			set;
		}

		public void UpdateVisibilityFromModel ()
		{
			this.SetVisibilityFromModel ();
		}

		public void UpdateLayoutFromModel ()
		{
			this.UpdateLayoutParamsFromModel ();
		}

		public string ToShortString ()
		{
			return this.ToAndroidShortString ();
		}

		public IEnumerable<object> GetTreeDescriptionChildren ()
		{
			return this.GetAndroidChildren ();
		}

		public bool RequiresMainThreadForTreeDescription ()
		{
			return false;
		}
	}
}
