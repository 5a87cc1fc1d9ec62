/*
 * Pairs a Sungbun with a Name and can be built only from a data reader row.
 */
using Microsoft.VisualBasic.CompilerServices;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class HerbsMedModel
    {
        public string Sungbun { get; set; }
        public string Name { get; set; }

        public HerbsMedModel(System.Data.IDataReader dr) 
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
