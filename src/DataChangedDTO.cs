/*
 * Carries the three values that DataChangedCheck joins with '|' into its second lookup key.
 */
namespace lanviNix
{
    public class DataChangedDTO
    {
        private long _Auto;
        private string _Chart;
        private string _Ymd;

        public long Auto { get => _Auto; set => _Auto = value; }
        public string Chart { get => _Chart; set => _Chart = value; }
        public string Ymd { get => _Ymd; set => _Ymd = value; }
    }
}
