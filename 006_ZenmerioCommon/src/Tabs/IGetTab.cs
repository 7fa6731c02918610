namespace Zenmerio.Common.Tabs
{
    public interface IGetTab
    {
        Tab GetTab();
    }
}
