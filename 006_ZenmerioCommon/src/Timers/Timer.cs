/*
 * A timer built on CancellationTokenSource: the constructor waits for the due time on its own
 * token, then loops, calling the callback and awaiting the period until cancellation is requested.
 * Disposing cancels the token, which ends the initial wait or the loop. Static counters track how
 * many timers were created and disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Common.Timers
{
    public sealed class Timer : CancellationTokenSource
    {
        /// <summary>
        /// Adapts a parameterless callback, passing null state that is ignored. With the default
        /// period of int.MaxValue milliseconds, about 24.8 days, the callback in practice fires
        /// once.
        /// </summary>
        public Timer( Action callback, int millisecondsDueTime, int millisecondsPeriod = int.MaxValue,
            bool waitForCallbackBeforeNextPeriod = false )
            : this( (Action<object>)delegate { callback( ); }, null, millisecondsDueTime, millisecondsPeriod,
                waitForCallbackBeforeNextPeriod )
        {
        }


        [System.Diagnostics.DebuggerNonUserCode]
        public Timer( Action<object> callback, object state, int millisecondsDueTime,
            int millisecondsPeriod = int.MaxValue, bool waitForCallbackBeforeNextPeriod = false )
        {
            CreationCount++;
            var foo = CreationCount;

            // The Timer itself is a CancellationTokenSource.
            // The task doesn't need to cancel, since the Timer cancels it. And we don't signal cancellation when it's done running.
            Task.Delay( millisecondsDueTime, Token )
                .ContinueWith( async ( t, s ) =>
                {
                    var tuple = (Tuple<Action<object>, object>)s;
                    while( !IsCancellationRequested )
                    {
                        // When true the callback runs inline and its exceptions are traced, so the
                        // next period starts after it returns; otherwise it is queued with
                        // Task.Run, and calls can overlap when one outlasts the period.
                        if (waitForCallbackBeforeNextPeriod)
                        {
                            try
                            {
                                tuple.Item1( tuple.Item2 );
                            }
                            catch( Exception ex )
                            {
                                System.Diagnostics.Trace.TraceError( ex.ToString( ) );
                            }
                        }
                        else
                            Task.Run(() => tuple.Item1(tuple.Item2));
                        await Task.Delay( millisecondsPeriod, Token )
                            .ConfigureAwait( false );
                    }
                }, Tuple.Create( callback, state ), CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.NotOnFaulted, TaskScheduler.Default );

        }

        private static int CreationCount;
        private static int DisposeCount;
        private bool DisposeNoted { get; set; }

        protected override void Dispose( bool disposing )
        {
            // DisposeNoted keeps repeated Dispose calls from counting the same timer twice.
            if( !DisposeNoted )
            {
                DisposeCount++;
                DisposeNoted = true;
            }

            // Cancel runs before base.Dispose, since a disposed CancellationTokenSource throws on
            // Cancel; cancelling stops the pending delay and the loop.
            if( disposing && !IsCancellationRequested )
            {
                Cancel( );
            }

            base.Dispose( disposing );
        }
    }
}
