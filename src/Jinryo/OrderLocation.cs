/*
 * Order locations with explicit values 4 and 22; default(OrderLocation) is 0, which names neither.
 */
namespace lanviNix.Jinryo
{
    public enum OrderLocation
    {
        물리치료실 = 4,
        검안실 = 22,
    }
}
