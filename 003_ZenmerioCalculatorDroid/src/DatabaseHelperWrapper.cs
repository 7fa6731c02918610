/*
 * If the app type needs a reference database, builds the Java DatabaseHelper through JNI with the
 * given context and calls its copyDataBase method.
 */
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Widget;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Droid {
    public static class DatabaseHelperWrapper
    {
        public static void CallCopyDatabase(Context context)
        {
			if (((AppType)AndroidStartupTasks.GetAppType (context)).NeedsReferenceDatabase ()) {
				var javaClass = JNIEnv.FindClass ("zenmerio/calculator/droid/DatabaseHelper"); 
				// <init> names the Java constructor; (Landroid/content/Context;)V means one
				// Context argument and no return value.
				var javaConst = JNIEnv.GetMethodID (javaClass, "<init>", "(Landroid/content/Context;)V");
				var javaMethod = JNIEnv.GetMethodID (javaClass, "copyDataBase", "()V");
				var arg1 = new JValue (context);
				var db = JNIEnv.NewObject (javaClass, javaConst, arg1);
				JNIEnv.CallVoidMethod (db, javaMethod);
			}
        }
    }
}
