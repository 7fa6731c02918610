/*
 * Keeps the Android crash-report style in the app's default shared preferences under the key
 * CrashReportStyle. The value is read once in the constructor and written back by
 * SetCrashReportStyle. The settings list reads and changes only the in-memory CrashReportStyle
 * property, through a pick model whose integer getter and setter cast directly to and from the
 * enum.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.ListPick;
using Android.Preferences;

namespace Zenmerio.Droid
{
	public class AndroidCrashReportSettings : ICrashReportSettings
	{
		private AndroidCrashReportStyle _SavedCrashReportStyle;
		public AndroidCrashReportStyle SavedCrashReportStyle { set { _SavedCrashReportStyle = value; } }
		public AndroidCrashReportStyle CrashReportStyle { get; set; }
		
		public AndroidCrashReportSettings( Context context )
		{
			var appCrashStyle = GetCrashReportStyle( context );
			SavedCrashReportStyle = appCrashStyle;
			CrashReportStyle = appCrashStyle;
		}
		
		public AndroidCrashReportStyle GetCrashReportStyle( Context context )
		{
			var preferences = PreferenceManager.GetDefaultSharedPreferences( context );
			
			// A missing key falls back to OurAppOnly. Any stored integer is cast to the enum as it
			// is, with no range check.
			int crashStyleInt = preferences.GetInt( "CrashReportStyle", (int)AndroidCrashReportStyle.OurAppOnly );
			
			return (AndroidCrashReportStyle)crashStyleInt;
		}
		
		public void SetCrashReportStyle( Context context, AndroidCrashReportStyle value )
		{					
			var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences( context );
			var editor = sharedPreferences.Edit();
			
			editor.PutInt( "CrashReportStyle", (int)value );
			
			// Apply writes to disk asynchronously, and the in-memory copies are set right after
			// it, so later reads see the new value at once.
			editor.Apply();
			
			SavedCrashReportStyle = value;
			CrashReportStyle = value;
		}
		
		public IEnumerable<IListItem> GetSettingsListItems( IListItemCaching cache )
		{
			var savedCrashReportStyle = CrashReportStyle;
			var crashReportStringOptions = AndroidCrashReportStyleAdditions.GetDisplayStrings();
			// The setter lambda assigns only the CrashReportStyle property, so a pick made in this
			// list changes the in-memory style and nothing more. Writing it to preferences takes a
			// separate SetCrashReportStyle call.
			var model = ListPickModels.FromStrings( () => (int)CrashReportStyle, ( n ) => CrashReportStyle = (AndroidCrashReportStyle)n, "Crash Reporting", crashReportStringOptions, null, null, null );
			
			var crashReportKeyValueListItem = cache.GetOrCreateListItem( "Android crash report", () => ListItems.KeyValue( model ) );
			var result = new List<IListItem>() { crashReportKeyValueListItem };
			
			return result;
		}
	}
	
	public static class AndroidCrashReportStyleAdditions
	{
		public static List<string> GetDisplayStrings()
		{
			// Three display labels, passed to the pick model together with an integer getter and
			// setter over the enum.
			var result = new List<string>() { "In App", "Google", "None" };
			
			return result;
		}
	}
}
