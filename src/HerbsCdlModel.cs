/*
 * Holds one line tied to an HcCode and a YCode, with Sungbun, Gagam, Amount and Dup. It is loaded
 * from a data reader row or built empty, and it can be checked for equal content.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsCdlModel
    {
        public long Auto { get; set; } = 0;
        public string HcCode { get; set; }
        public string YCode { get; set; }
        public string Sungbun { get; set; }
        public string Gagam { get; set; }
        public double Amount { get; set; } = 0.0;
        public int Dup { get; set; } = 0;

        public HerbsCdlModel()
        {
        }

        public HerbsCdlModel(System.Data.IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        public bool IsEquals(HerbsCdlModel hcl)
        {
            // Auto is not compared, so a stored row and an unsaved object with the same values
            // match. Amount must be exactly equal as a double.
            return Operators.CompareString(HcCode, hcl.HcCode, false) == 0 && Operators.CompareString(YCode, hcl.YCode, false) == 0 && Operators.CompareString(Sungbun, hcl.Sungbun, false) == 0 && Operators.CompareString(Gagam, hcl.Gagam, false) == 0 && Amount == hcl.Amount && Dup == hcl.Dup;
        }
    }
}
