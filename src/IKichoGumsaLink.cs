/*
 * Manages IKichoGumsaListener subscribers and loads a jrRecord; the link's LoadData and the
 * listener's LoadData have the same signature.
 */
using cspCalculateStructure;

namespace lanviNix
{
    public interface IKichoGumsaLink
    {
        void AddListener(IKichoGumsaListener listener);
        void RemoveListener(IKichoGumsaListener listener);
        void LoadData(clsCalculateStructure.jrRecord jr);
    }
}
