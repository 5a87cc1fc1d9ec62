/*
 * Names eight font faces; ToString yields each name exactly as written, so renaming a member
 * changes that text.
 */
namespace lanviNix
{
    public enum CFontFamily
    {
        NanumSquareB,
        NanumSquareEB,
        NanumSquareL,
        NanumSquareR,
        NanumSquareRoundB,
        NanumSquareRoundEB,
        NanumSquareRoundL,
        NanumSquareRoundR
    }
}
