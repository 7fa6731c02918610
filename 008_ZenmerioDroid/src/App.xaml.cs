/*
 * Startup step that creates the Android file store and assigns it before the calculator file model
 * is initialized.
 */
using Zenmerio.Common;

namespace Zenmerio.Droid
{
    public static class AndroidStartupTasks
    {
        public static void InitializeFileModel()
        {
            var os = WJOperatingSystem.Current as AndroidOperatingSystem;
            var fileStore = os.CreateFileStore(true);
            os.FileStore = fileStore;
            Zenmerio.Calculator.Core.FileModel.Initialize();
        }
    }
}
