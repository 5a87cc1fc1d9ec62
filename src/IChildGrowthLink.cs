/*
 * Adds or removes IChildGrowthListener subscribers and loads data for a chart string.
 */
namespace lanviNix
{
    public interface IChildGrowthLink
    {
        void AddListener(IChildGrowthListener listener);
        void RemoveListener(IChildGrowthListener listener);
        void LoadData(string Chart);
    }
}
