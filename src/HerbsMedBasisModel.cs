/*
 * Holds reference fields for one Ycode over a Symd to Eymd span, including names, site, content,
 * Danwi, Sungbun, two code fields and five spare Etc fields. It is filled from a data reader row
 * or left empty, and it has no comparison or copy support.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsMedBasisModel
    {
        public string Ycode { get; set; }
        public string Symd { get; set; }
        public string Eymd { get; set; }
        public string Name { get; set; }
        public string Medname { get; set; }
        public string Site { get; set; }
        public string Sitename { get; set; }
        public string Content { get; set; }
        public string Danwi { get; set; }
        public string Sungbun { get; set; }
        public string Haedcode { get; set; }
        public string Standardcode { get; set; }
        public string Etc1 { get; set; }
        public string Etc2 { get; set; }
        public string Etc3 { get; set; }
        public string Etc4 { get; set; }
        public string Etc5 { get; set; }

        public HerbsMedBasisModel()
        {
        }

        public HerbsMedBasisModel(System.Data.IDataReader dr)
        {
           // Every property value comes from the current reader row.
           DataReaderEx.SetProperties(this, dr);
        }
    }
}
