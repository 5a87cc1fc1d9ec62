/*
 * Maps a SaveLogKind to a one-letter code: Update to U, Delete to D.
 */
namespace lanviNix.EnumList
{
    public class SaveLog
    {
        public static string ConvertToString(SaveLogKind saveLogKind)
        {
            switch (saveLogKind)
            {
                case SaveLogKind.Update:
                    return "U";

                case SaveLogKind.Delete:
                    return "D";

                // Any other kind yields "A".
                default:
                    return "A";
            }
        }
    }
}
