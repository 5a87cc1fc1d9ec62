/*
 * A listener whose LoadData takes a chart string, the same signature as IChildGrowthLink.LoadData.
 */
using cspCalculateStructure;

namespace lanviNix
{
    public interface IChildGrowthListener
    {
        void LoadData(string Chart);
    }
}
