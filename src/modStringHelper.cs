namespace lanviNix
{
    /// <summary>
    /// String helpers imported with using static.
    /// </summary>
    public static class modStringHelper
    {
        /// <summary>
        /// Trims spaces at both ends; null gives "" (as VB's Trim).
        /// </summary>
        public static string Trim(string value)
        {
            return value == null ? "" : value.Trim();
        }
    }
}
