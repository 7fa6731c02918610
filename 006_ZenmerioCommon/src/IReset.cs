namespace Zenmerio.Common
{
    /// <summary>
    /// StackAdditions.GetOrCreate calls Reset on every pooled item before reuse.
    /// </summary>
    public interface IReset
    {
        // Put class members into some default state 
        void Reset();
    }
}
