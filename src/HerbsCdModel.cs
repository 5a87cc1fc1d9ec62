/*
 * Holds one HerbsCd record, with its codes, names, category, disease, subject fields, pack
 * figures, Chongto and Jungji. The record is filled from a data reader row or left empty for the
 * caller to set, and it offers a content-based equality test.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsCdModel
    {
        public string Code { get; set; }
        public string YCode { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Disease { get; set; }
        public string subjectCode { get; set; }
        public string subjectName { get; set; }
        public int Pack { get; set; } = 0;
        public int Packs { get; set; } = 0;
        public decimal Packcc { get; set; } = 0;
        public int Chongto { get; set; } = 0;
        public string Jungji { get; set; }

        public HerbsCdModel()
        {
        }

        public HerbsCdModel(System.Data.IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        public bool IsEquals(HerbsCdModel hc)
        {
            // subjectName is not compared, so two records that differ only there still match.
            // Strings compare as binary text, with null equal to empty. Packcc uses
            // decimal.Compare, so 1.0 and 1.00 count as equal, and a null hc throws.
            return Operators.CompareString(Code, hc.Code, false) == 0 && Operators.CompareString(YCode, hc.YCode, false) == 0 && Operators.CompareString(Name, hc.Name, false) == 0 && Operators.CompareString(Category, hc.Category, false) == 0 && Operators.CompareString(Disease, hc.Disease, false) == 0 && Operators.CompareString(subjectCode, hc.subjectCode, false) == 0 && Pack == hc.Pack && Packs == hc.Packs && decimal.Compare(Packcc, hc.Packcc) == 0 && Chongto == hc.Chongto && Operators.CompareString(Jungji, hc.Jungji, false) == 0;
        }
    }
}
