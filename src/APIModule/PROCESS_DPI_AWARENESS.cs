/*
 * Mirrors the Windows PROCESS_DPI_AWARENESS enumeration, with the same names and the same values 0
 * to 2.
 */
namespace lanviNix.APIModule
{
    public enum PROCESS_DPI_AWARENESS
    {
        Process_DPI_Unaware = 0,
        Process_System_DPI_Aware = 1,
        Process_Per_Monitor_DPI_Aware = 2
    }
}
