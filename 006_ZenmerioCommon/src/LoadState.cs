/*
 * Loading progress: not started, in progress, or finished.
 */
namespace Zenmerio.Common
{
    public enum LoadState { NotStarted, Loading, Loaded }
}
