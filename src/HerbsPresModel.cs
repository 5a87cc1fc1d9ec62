/*
 * Holds one HerbsPres row with category, disease, subject, Code and Name, a Symd to Eymd span,
 * Danga, Kumak, Gu and five spare Etc fields. It is built only from a data reader row.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsPresModel
    {
        public string Category { get; set; }
        public string Disease { get; set; }
        public string subjectCode { get; set; }
        public string subjectName { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Symd { get; set; }
        public string Eymd { get; set; }
        public double Danga { get; set; } = 0.0;
        public double Kumak { get; set; } = 0.0;
        public string Gu { get; set; }
        public string Etc1 { get; set; }
        public string Etc2 { get; set; }
        public string Etc3 { get; set; }
        public string Etc4 { get; set; }
        public string Etc5 { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so every instance starts from the reader's
        /// current row.
        /// </summary>
        public HerbsPresModel(System.Data.IDataReader dr) 
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
