/*
 * Holds one HerbsIn row for a Ycode, with Ymd, Out, Amount and Kumak. It is created empty or from
 * a data reader row and compared by content.
 */
using Dapper;
using System.ComponentModel.DataAnnotations;
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsInModel
    {
        public long Auto { get; set; } = 0;
        public string Ycode { get; set; }
        public string Ymd { get; set; }
        public string Out { get; set; }
        public double Amount { get; set; } = 0.0;
        public double Kumak { get; set; } = 0.0;

        public HerbsInModel()
        {
        }

        public HerbsInModel(System.Data.IDataReader dr) 
        {
            DataReaderEx.SetProperties(this, dr);
        }

        public bool IsEquals(HerbsInModel hi)
        {
            // Auto is ignored. Strings compare as binary text with null equal to empty, and both
            // doubles must match exactly.
            return Operators.CompareString(Ycode, hi.Ycode, false) == 0 && Operators.CompareString(Ymd, hi.Ymd, false) == 0 && Operators.CompareString(Out, hi.Out, false) == 0 && Amount == hi.Amount && Kumak == hi.Kumak;
        }
    }
}
