/*
 * A single call that links an order for a jyRecord, taking a hanbang flag.
 */
using cspCalculateStructure;

namespace lanviNix.OrderLink
{
    public interface IOrderLink
    {
        void OrderLink(clsCalculateStructure.jyRecord jy, bool hanbang);
    }
}
