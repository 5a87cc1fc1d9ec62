/*
 * Manages IRestraintListener subscribers and loads data described by nine arguments, the same list
 * that IRestraintListener.LoadData receives.
 */
namespace lanviNix
{
    public interface IRestRaintLink
    {
        void AddListener(IRestraintListener listener);
        void RemoveListener(IRestraintListener listener);
        void LoadData(string Chart, string SuName, string Gender, string Age, string Yuhyung, string Jinchal, string iBymd, string BsCode, int auto);
    }
}
