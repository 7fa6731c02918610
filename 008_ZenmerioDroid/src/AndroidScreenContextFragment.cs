/*
 * Hosts one screen context in a support-library fragment, and the factory picks the web subclass
 * when the context reports IsWeb. OnCreateView builds a full-size frame holding the ad-and-content
 * layout. It posts OnGlobalLayout so the element tree is built into the content view once layout
 * has run. Pause and resume are forwarded to the screen context and the ad layout, and a pause
 * also requests a save to disk. The web subclass instead detaches its web view on pause and
 * reattaches it when the content view is rebuilt.
 */
using System.Drawing;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Contexts;
using Android.Support.V4.App;
using Android.Content.Res;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	public static class AndroidFragmentFactory
	{
		public static AndroidScreenContextFragment FromScreenContext( IScreenContext context )
		{
			AndroidScreenContextFragment result = null;
			
			if ( context.IsWeb() )
			{
				result = new AndroidWebScreenContextFragment( context );
			}
			else
			{
				result = new AndroidScreenContextFragment( context );
			}
			
			return result;
		}
	}
	
	public class AndroidScreenContextFragment : Fragment
		, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
		, IBookmark
		, IAd
		, ISaveLoad
		, IContextAndViewOwner<AndroidElementContainerLayout>
		, IGetFrame
		, IGetScreenContext
	{
		public virtual IScreenContext GetScreenContext() => this.CacheContext;
		public float GetAdTopMarginCoefficient() => this.GetScreenContext().GetAdTopMarginCoefficient();
		public IScreenContext CacheContext { get; set; }

		
		
		public AndroidScreenContextFragment( IScreenContext context ) : base()
		{
			CacheContext = context;
		}
		
		/// <summary>
		/// May not be the derived type, as expected, because Android constructs this object.
		/// </summary>
		public virtual IElement GetElement()
		{	
			var context = GetScreenContext();
			var windowElement = GetWindowElement( context );
				
			return windowElement;
		}
		
		public float ScreenWidth => Screen.MainScreen.PixelSize.Width;
		
		public int TransitDuration => 500;

		private void OnContextHidden()
		{
			CommonDebug.LogLineIf( false, this, "OnContextHidden" );
		
			var context = GetScreenContext();
			context.Disappeared();
		}
		
		public AndroidAdAndContentLayout AdAndContentLayout { get; set; }
		public virtual bool IsBookmark() => this.GetScreenContext().IsBookmark();
		public AndroidElementContainerLayout ContentView
		{
			// This is null until AddAdContainer runs. The setter throws, so the content view can
			// only come from the ad layout.
			get => AdAndContentLayout?.ContentView;
			set => throw new BreakingException();
		}
		
		
		public virtual FuzzyBool WantsAd()
		{
			return this.GetScreenContext().WantsAd();
		}

		public AndroidAdAndContentLayout AddAdContainer( FrameLayout layout )
		{
			var context = Activity;
			var screenContext = GetScreenContext();
			var androidAdAndContentLayout = new AndroidAdAndContentLayout( context, screenContext );
			
			// -1 for both dimensions is MATCH_PARENT, so the ad-and-content layout fills the
			// frame.
			androidAdAndContentLayout.LayoutParameters = new FrameLayout.LayoutParams( -1, -1 );
			
			AdAndContentLayout = androidAdAndContentLayout;
		
			layout.AddView( androidAdAndContentLayout );
			
			return androidAdAndContentLayout;
		}
		
		public AndroidScreenContextFragment() { }
		
		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			// With a null container there is no parent to attach to, so no view is built and
			// OnGlobalLayout is never posted.
			if ( container == null )
			{
				return null;
			}
			
			CommonDebug.LogLineIf( false, this, "OnCreateView" );
			
			FragmentActivity fragmentActivity = Activity;
			
			var frameLayout = new FrameLayout( fragmentActivity );

			// Post to event queue invoked when the the layout has been created
			frameLayout.Post( () => OnGlobalLayout() );
			
			var androidAdAndContentLayout = AddAdContainer( frameLayout );
			
			return frameLayout;
		}
		
		protected virtual View CreateContentView( AndroidElementContainerLayout droidLayout )
		{
			var context = GetScreenContext();
			var nameForClass = context is AsyncLoadingScreenContext asyncLoadingScreenContext
				? ObjectNamer.NameForObject( asyncLoadingScreenContext.GetCurrentScreenContext() )
				: ObjectNamer.NameForObject( context );

			// The element is laid out at the content layout's current pixel size. That size is
			// only meaningful after layout, which is why this runs from OnGlobalLayout.
			return droidLayout.CreateContentView( this.GetElement(), new SizeF( droidLayout.Width, droidLayout.Height ), true );
		}
		
		public override bool UserVisibleHint
		{
			get => base.UserVisibleHint;
			set
			{
				// Every change of the hint, whether to visible or hidden, tells the screen context
				// it disappeared before the base value is stored.
				GetScreenContext().OnDisappeared();
			
				base.UserVisibleHint = value;
			}
		}
		
		/// <summary>
		/// AddAdContainer must have run before this is read.
		/// </summary>
		public View ElementLayout => AdAndContentLayout.ContentViewContent;
		
		public virtual void OnGlobalLayout()
		{
			CommonDebug.LogLineIf( false, this, "OnGlobalLayout" );
		
			var adAndContentLayout = AdAndContentLayout;
		
			if ( adAndContentLayout != null )
			{
				// "dad" is no longer used in this method
				var dad = adAndContentLayout.Parent as View;
				var contentLayout = adAndContentLayout.ContentView;

				contentLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener( this );
				CreateContentView( contentLayout );
				
				var element = GetElement();
				// The background colour is taken from the element only after CreateContentView has
				// built the content.
				adAndContentLayout.GrabBackgroundColorFromElement( element );
			}
		}

		private void PauseContext()
		{
			var context = GetScreenContext();
			
			// The IsPaused check stops a repeated pause from pausing and saving twice, for example
			// PrepareForRemoval followed by the system's own OnPause.
			if ( !context.IsPaused() )
			{
				context.Pause();
				SaveToTable();
			}
		}
		
		private void ResumeContext()
		{
			var context = GetScreenContext();
			
			context.Resume();
		}
		
		public override void OnActivityCreated( Bundle savedInstanceState )
		{
			CommonDebug.LogLineIf( false, this, "OnActivityCreated" );
		
			base.OnActivityCreated( savedInstanceState );
			
			// RetainInstance keeps the fragment instance and its cached context across activity
			// re-creation, such as a rotation.
			RetainInstance = true;
		}
		
		/// <summary>
		/// Lets an override call Fragment.OnPause directly, skipping the context and ad pausing
		/// done in this class's OnPause.
		/// </summary>
		public void CallFragmentOnPause() { base.OnPause(); }
		public bool Removing { get => _Removing; }
		private bool _Removing { get; set; }
		/// <summary>
		/// Marks the fragment as leaving and runs the full pause path by hand. PrepareForDisplay
		/// clears the flag and runs the resume path.
		/// </summary>
		public void PrepareForRemoval()
		{
			_Removing = true;
			OnPause();		
		}
		
		public void PrepareForDisplay()
		{
			_Removing = false;
			OnResume();
		}
		
		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState (outState);
		}

		public override void OnStop()
		{
			CommonDebug.LogLineIf( false, this, "OnStop" );

			base.OnStop();
		}

		public override void OnStart()
		{
			CommonDebug.LogLineIf( false, this, "OnStart" );
			
			
			base.OnStart();
		}

		public override void OnPause()
		{
			CommonDebug.LogLineIf( false, this, "OnPause" );

			PauseContext();
			
			if ( AdAndContentLayout != null )
			{
				AdAndContentLayout.Pause();
			}
			
			// base.OnPause runs last, after the context has been saved and the ad layout paused.
			CallFragmentOnPause();
		}
		
		
		private IElement GetWindowElement( IScreenContext context )
		{
			var metadata = AppEnvironment.DefaultScreenElementMetadata;
			var result = context.GetWindowElement( metadata );
			
			return result;
		}
		
		protected virtual void CallFragmentOnResume() => base.OnResume();

		public override void OnDetach()
		{
			CommonDebug.LogLineIf( false, this, "OnDetach" );

			base.OnDetach();
		}

		public override void OnHiddenChanged(bool hidden)
		{
			CommonDebug.LogLineIf( false, this, "OnHiddenChanged" );

			base.OnHiddenChanged( hidden );
		}

		public override void OnDestroy()
		{
			CommonDebug.LogLineIf( false, this, "OnDestroy" );

			base.OnDestroy();
		}

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			CommonDebug.LogLineIf( false, this, "OnConfigurationChanged" );

			base.OnConfigurationChanged( newConfig );
		}
		
		public override void OnResume()
		{
			CommonDebug.LogLineIf( false, this, "OnResume" );

			// The first resume blocks on the app's initial load task and then clears it, so later
			// resumes skip the wait.
			var initialLoadTask = CalculatorFamilyAppType.InitialLoadTask;

			if ( initialLoadTask != null )
			{
				initialLoadTask.Wait();
				CalculatorFamilyAppType.InitialLoadTask = null;
			}

			if ( AdAndContentLayout != null )
			{
				AdAndContentLayout.Resume();
			}
			
			// The context resumes after the ad layout, and base.OnResume comes last.
			ResumeContext();
			
			CallFragmentOnResume();
		}
		
		public void SaveToTable()
		{
			var context = GetScreenContext();
			// A pause may be the app's last moment, so the tables go on to disk.
			context.RequestSave( SaveRequestType.ToDisk );
		}
		
		public void LoadFromDB()
		{
			var context = GetScreenContext();

			// Contexts that do not implement ILoad are left untouched.
			if ( context is ILoad loadable )
			{
				loadable.LoadFromDB();
			}
		}
		
		public RectangleF GetFrame()
		{
			throw new BreakingException();
		}
	}
	
	public class AndroidWebScreenContextFragment : AndroidScreenContextFragment
	{
		public AndroidLayout CacheWebView { get; set; }
	
		public AndroidWebScreenContextFragment( IScreenContext context ) : base( context ) {}
		
		/// <summary>
		/// This override skips the base class's context pause and save entirely. It only takes the
		/// web view out of the content layout and keeps it in CacheWebView, so the same view
		/// instance can be put back later.
		/// </summary>
		public override void OnPause()
		{
			var androidAdAndContentLayout = AdAndContentLayout;
			var contentLayout = androidAdAndContentLayout?.ContentView;
			var contentViewContent = androidAdAndContentLayout?.ContentViewContent;
			var asWebLayout = contentViewContent as AndroidLayout;
			
			if ( asWebLayout != null )
			{
				CacheWebView = asWebLayout;
				contentLayout.RemoveView( contentViewContent );
			}
			
			CallFragmentOnPause();
		}
	
		private void UpdateWebViewState( AndroidLayout cache )
		{
			NativeTreeWalker.UpdateLayout( cache );
		}
		
		protected override View CreateContentView( AndroidElementContainerLayout layout )
		{
			View result = null;
			var cache = CacheWebView;
			
			if ( cache != null )
			{
				// The cached view is reused: it becomes the element layout and is added back. The
				// element tree is then cleared and laid out at the container's size truncated to
				// whole pixels, so 1080.6 by 1700.2 becomes 1080 by 1700.
				result = cache;
				
				layout.SetElementLayout( cache );
				layout.AddView( cache );
				
				var width = (int)layout.Width;
				var height = (int)layout.Height;
				
				var element = GetElement();
				element.ClearLayoutTree(ElementChildTypes.All);
				element.Layout( new RectangleF( 0.0f, 0.0f, width, height ) );
				
				var elementTree = element.ToStringTree();
				
				// The native tree walk then brings the cached view in line with the new layout.
				UpdateWebViewState( cache );
			}
			else
			{
				// When nothing is cached, as on first display, the normal element view is built.
				result = base.CreateContentView( layout );
			}
			
			return result;
		}
	}
}
