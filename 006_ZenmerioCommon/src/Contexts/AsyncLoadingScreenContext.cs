/*
 * A wrapper screen that shows a "Loading" placeholder until content built by ContentFactory
 * arrives. A background task can build that content, and GetTitleBarInfo or OnResume build it on
 * the calling thread if it is still missing. Pausing, popping and the current-screen lookup are
 * passed on to the content once it exists.
 */
using System;

using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using System.Threading.Tasks;
using System.Threading;

namespace Zenmerio.Common.Contexts
{
	public class AsyncLoadingScreenContext : WrapperScreenContext
	{
        /// <summary>
        /// Static and with a count of one, so across all instances only one background content
        /// build runs at a time; later callers block in Wait until it is released.
        /// </summary>
        static SemaphoreSlim _LoadSemaphore = new SemaphoreSlim(1);

		private IScreenContext _CurrentContext;
		public  IScreenContext ContentContext
		{
			get
			{
				return _CurrentContext;
			}
			set
			{
				// Null and repeated values are ignored, so content is wrapped once and is never
				// cleared back to null.
				if (value == null || value == _CurrentContext)
				{
					return;
				}
				value.SetWrapper(this);
				_CurrentContext = value;
			}
		}

        private bool _Web { get; set; }
		private IScreenContext _LoadingContext { get; set; }
		private IScreenContext CreateLoadingContext()
		{
			// The placeholder is created on first request and then cached in _LoadingContext.
			var loading = TextScreenContexts.CopyableFromContent("Loading . . .");
			loading.WantsAdOverride = FuzzyBool.Maybe;
			return loading;
		}

        public IScreenContext GetLoadingContext()
        {
            if(_LoadingContext == null)
            {
                _LoadingContext = CreateLoadingContext();
            }
            return _LoadingContext;
        }

		public Func<IScreenContext> ContentFactory { get; set; }
		public Task< IScreenContext> ContentCreationTask { get; set; }

		public void StartContentCreationTask()
		{
			if (ContentCreationTask == null)
			{
                // The check is repeated inside the lock so that two threads racing here start only
                // one task per instance.
                lock (MyLock)
                {
                    if (ContentCreationTask == null)
                    {
                        _LoadSemaphore.Wait();
                        
                        ContentCreationTask = Task.Run(ContentFactory);

                        ContentCreationTask.ContinueWith((t) => 
                        {
                            // The semaphore is released even when the factory throws, so one
                            // failed build does not block all later builds.
                            _LoadSemaphore.Release();
                            if (!t.IsFaulted)
                            {
                                // The result is kept only if nothing else set the content first,
                                // for example a synchronous build from GetTitleBarInfo or
                                // OnResume.
                                ContentContext = ContentContext ?? t.Result;
                            }
                        });
                    }
                }
			}
		}

		public override bool IsPopping
		{
			get
			{
				// With no content yet this reports false, and setting it does nothing.
				return _CurrentContext != null && _CurrentContext.IsPopping;
			}
			set
			{
				if (_CurrentContext != null)
				{
					_CurrentContext.IsPopping = value;
				}
			}
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
            if (ContentContext == null)
            {
                // This builds the content on the calling thread without the semaphore, so it can
                // run while a background build of the same content is still going.
                ContentContext = ContentFactory();
            }
			return base.GetTitleBarInfo(tryHard);
		}

        public override void OnResume()
        {
            if (ContentContext == null)
            {
                ContentContext = ContentFactory();
            }
            base.OnResume();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the lock already exists when the
        /// constructor starts the task.
        /// </summary>
        private object MyLock = new object(); 
		public AsyncLoadingScreenContext(Func<IScreenContext> contentFactory, bool startImmediately, bool web)
		{
			ContentFactory = contentFactory;
            _Web = web;
			if (startImmediately)
			{
				StartContentCreationTask();
			}
		}

		public override IScreenContext DoGetCurrentScreenContext()
		{
			if (ContentContext == null)
			{
				// Until the content exists, the cached loading placeholder is the current screen.
				return GetLoadingContext();
			}
			// The content itself, so pause and resume reach a wrapper it is; GetCurrentScreenContext
			// follows the chain on from it.
			return ContentContext;
		}

		public override string ToString()
		{
			return base.ToString() + ObjectNamer.NameForObject(ContentContext);
		}



        public override bool IsWeb()
        {
            if (ContentContext == null)
            {
                // Until the content exists, the web flag comes from the constructor.
                return _Web;
            }
            return ContentContext.IsWeb();
        }

		public void SetDebugTab(object tab)
		{
		}
	}
}
