/*
 * Three outcomes of a finishing step; OK is 0 and is the default.
 */
namespace lanviNix
{
    public enum FinishState
    {
        OK,
        NO,
        CanNotUpdate
    }
}
