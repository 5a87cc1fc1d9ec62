/*
 * A listener whose LoadData takes the same nine arguments as IRestRaintLink.LoadData.
 */
namespace lanviNix
{
    public interface IRestraintListener
    {
        void LoadData(string Chart, string SuName, string Gender, string Age, string Yuhyung, string Jinchal, string iBymd, string BsCode, int auto);
    }
}
