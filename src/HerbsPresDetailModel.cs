/*
 * Holds one detail row that joins subject, category and disease with a code, its Sungbun and
 * names, a Symd to Eymd span, Quantity with Danwi, and spare Etc fields.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsPresDetailModel
    {
        public string subjectCode { get; set; }
        public string subjectName { get; set; }
        public string Category { get; set; }
        public string Disease { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Sungbun { get; set; }
        public string Sungbunname { get; set; }
        public string Symd { get; set; }
        public string Eymd { get; set; }
        public double Quantity { get; set; } = 0.0;
        public string Danwi { get; set; }
        public string Etc1 { get; set; }
        public string Etc2 { get; set; }
        public string Etc3  { get; set; }
        public string Etc4 { get; set; }
        public string Etc5 { get; set; }

        /// <summary>
        /// This is the only constructor, so instances exist only as rows taken from a data reader.
        /// </summary>
        public HerbsPresDetailModel(System.Data.IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
