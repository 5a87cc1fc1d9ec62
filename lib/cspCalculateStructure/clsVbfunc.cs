// cspCalculateStructure: VB string helpers for the calculation code.
namespace cspCalculateStructure
{
    public static class clsVbfunc
    {
        /// <summary>VB Trim: null gives "", leading and trailing spaces (also full-width) are removed.</summary>
        public static string Trim(string value) => (value ?? "").Trim(' ', '\u3000');
    }
}
