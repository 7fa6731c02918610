/*
 * Save handling for screen contexts: requests are merged into one pending request type and run one
 * at a time on background tasks. RequestSave raises the pending type to the larger of the old and
 * new values. CheckBeginSave starts a task when none is running and checks again when that task
 * ends. PerformSave writes to the table and, for disk requests, then to disk.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using System.Linq;
using System.Threading.Tasks;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core
{
    public static class IScreenContextCalculatorAdditions
    {
        public static void PerformSave(this IScreenContext screen, SaveRequestType request)
        {

            ISave savePoint = screen as ISave;
            var contentScreen = (screen as AsyncLoadingScreenContext)?.ContentContext;
            // Screens that do not implement ISave are not saved, and any other request type does
            // nothing.
            if (savePoint != null)
            {
                switch (request)
                {
                    case SaveRequestType.ToTable:
                        savePoint.SaveToTable();
                        break;
                    case SaveRequestType.ToDisk:
                        // The table is written before the disk save, so the disk copy includes the
                        // screen's current state.
                        savePoint.SaveToTable();
                        screen.TrySaveToDisk();
                        break;
                }
            }
        }

        public static void HandleDisappeared(this IScreenContext screen, SaveRequestType saveType = SaveRequestType.ToDisk)
        {
            screen.Disappeared();
            screen.RequestSave(saveType);
        }

        public static bool TrySaveToDisk(this IScreenContext screen)
        {
            var returnMe = false;
            var windowed = screen as IGetWindowModel;
            var async = screen as AsyncLoadingScreenContext;
            // An async loading screen hands the save to its content screen, repeating until it
            // reaches a screen that is not async loading.
            if (async != null)
            {
                returnMe = async.ContentContext.TrySaveToDisk();
            }
            else if (windowed != null)
            {
                windowed.SaveAllTablesViaWM();
                returnMe = true;
            }
            else
            {
                // The global fallback saves but still reports false.
                TableCache.Global.SaveLocal();
            }

            return returnMe;
        }

        /// <summary>
        /// At most one save runs at a time; a request made while one is running starts when it
        /// ends.
        /// </summary>
        public static void CheckBeginSave(this IScreenContext context)
        {
            var currentRequestType = context.SaveRequestType;
            if (currentRequestType != SaveRequestType.None)
            {
                var sTask = context.SaveTask;
                if (sTask == null || sTask.IsCompleted)
                {
                    // The pending type is cleared before the task starts, so a request made during
                    // the save sets it again and the continuation picks it up.
                    context.SaveRequestType = SaveRequestType.None;
                    context.SaveTask = Task.Factory.StartNew(() =>
                    {
                        context.PerformSave(currentRequestType);
                    });
                    context.SaveTask.ContinueWith(t => context.CheckBeginSave());

                }
            }
        }

        public static void RequestSave(this IScreenContext context, SaveRequestType type)
        {
            context.SaveRequestType = context.SaveRequestType.Max(type);
            context.CheckBeginSave();
        }
    }
}
