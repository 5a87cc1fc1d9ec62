/*
 * Holds a Danga value for one YCode across a Symd to Eymd span. It is built empty or from a data
 * reader row, compared field by field, and duplicated by shallow copy.
 */
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class HerbsCalcModel
    {
        public string YCode { get; set; }
        public string Symd { get; set; }
        public string Eymd { get; set; }
        public double Danga { get; set; } = 0.0;

        public HerbsCalcModel()
        {
        }

        public HerbsCalcModel(System.Data.IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        public bool IsEquals(HerbsCalcModel hc)
        {
            // Strings compare as binary text, with null and empty treated as equal, and Danga must
            // match exactly.
            return Operators.CompareString(YCode, hc.YCode, false) == 0 && Operators.CompareString(Symd, hc.Symd, false) == 0 && Operators.CompareString(Eymd, hc.Eymd, false) == 0 && Danga == hc.Danga;
        }

        /// <summary>
        /// Every read returns a new shallow clone.
        /// </summary>
        public HerbsCalcModel Copy => (HerbsCalcModel)MemberwiseClone();
    }
}
