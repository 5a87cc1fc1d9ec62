using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    /// <summary>
    /// One ingredient line of a herbal prescription (herbsrxl, rxl_ columns). DataState is the
    /// edit state the screen sets; HerbsRxlRepository.Save acts on it.
    /// </summary>
    public class HerbsRxlModel
    {
        public long Auto { get; set; }
        public string Code { get; set; }
        public int Dup { get; set; }
        public string Sungbun { get; set; }
        public string Gagam { get; set; }
        public double Amount { get; set; }
        public int Danga { get; set; }
        public int Kumak { get; set; }
        public string Origin { get; set; }
        public DataState DataState { get; set; } = DataState.NOCHANGE;

        public HerbsRxlModel()
        {
        }

        /// <summary>
        /// Fills the properties from the reader's current row by column name (rxl_code → Code).
        /// </summary>
        public HerbsRxlModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
