/*
 * Returns the hy_myung name for a code from hhy, treating a null code as an empty string.
 */
namespace lanviNix
{
    public class HhyRepository
    {
        public static string GetHyMyung(string hyCode)
        {
            string sql = @"
SELECT hy_myung FROM hhy 
WHERE hy_code = @hyCode ";

            return modCommon.DpQueryFirst<string>(modCommon.myCon, sql, new { hyCode = hyCode ?? "" }, "cs2002");
        }

    }
}
