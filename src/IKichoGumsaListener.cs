/*
 * A listener that receives a jrRecord through LoadData, matching IKichoGumsaLink.LoadData.
 */
using cspCalculateStructure;

namespace lanviNix
{
    public interface IKichoGumsaListener
    {
        void LoadData(clsCalculateStructure.jrRecord jr);
    }
}
