/*
 * Holds one row of a result set whose columns carry the cdl_ prefix, as a value type. Each column
 * goes through the Visual Basic runtime conversions, so numeric columns become int or double and
 * the others become strings.
 */
namespace lanviNix
{
    public struct HCheopDataListModel
    {

        public int Cdauto;
        public string Code;
        public string Yakje;
        public double Volumn;
        public string Danwi;
        public int Dup;
        public string Sungbun;

        public HCheopDataListModel(System.Data.IDataReader dr)
        {
            // Resets every field to its default first, so the struct counts as fully assigned
            // before any column is read.
            this = new HCheopDataListModel();

            // ToInteger rounds fractional values to even, so 2.5 becomes 2 and 3.5 becomes 4.
            Cdauto = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(dr["cdl_cdauto"]);
            Code = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["cdl_code"]);
            Yakje = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["cdl_yakje"]);
            Volumn = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(dr["cdl_volumn"]);
            Danwi = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["cdl_danwi"]);
            Dup = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(dr["cdl_dup"]);
            Sungbun = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["cdl_sungbun"]);
        }
    }
}
