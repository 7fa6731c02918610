/*
 * Run blocks its caller until a task it starts sets a shared event.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Zenmerio.Calculator.Droid {
    public static class EventTest {
        private static ManualResetEventSlim MyEvent;
        private static void FinishEvent() {

            MyEvent.Set();
        }
        private static void StartEventTask() {
            Task.Factory.StartNew(() => FinishEvent() );
        }

        public static void Run() {
            // A fresh unset event each run, so an earlier run's signal cannot end this wait.
            MyEvent = new ManualResetEventSlim(false);
            StartEventTask();
            MyEvent.Wait();
        }
    }
}
