/*
 * Holds one row of the drugjojeout table as a struct, filled from a DataRow by its constructor;
 * djlauto and chauto carry long ids read from djo_djlauto and djo_chauto.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public struct DrugJojeOutModel
    {
        public long auto;
        public long djlauto;
        public long chauto;
        public double ilto;
        public int haesu;
        public int chongto;
        public string chk;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public DrugJojeOutModel(DataRow dRc)
        {
            // Missing columns yield null, which becomes 0 for numeric fields and "" for text
            // fields; a DBNull in a numeric column throws instead.
            Func<string, object> colToData = (string colNm) =>
            {
                if (!dRc.Table.Columns.Contains(colNm))
                {
                    return null;
                }

                return dRc[colNm];
            };

            // Ids are read with Convert.ToInt64, so values above Int32.MaxValue fit.
            auto = Convert.ToInt64(colToData("djo_auto"));
            djlauto = Convert.ToInt64(colToData("djo_djlauto"));
            chauto = Convert.ToInt64(colToData("djo_chauto"));
            ilto = Convert.ToDouble(colToData("djo_ilto"));
            haesu = Convert.ToInt32(colToData("djo_haesu"));
            chongto = Convert.ToInt32(colToData("djo_chongto"));
            chk = (colToData("djo_chk") + "").Trim();
            etc1 = (colToData("djo_etc1") + "").Trim();
            etc2 = (colToData("djo_etc2") + "").Trim();
            etc3 = (colToData("djo_etc3") + "").Trim();
            etc4 = (colToData("djo_etc4") + "").Trim();
            etc5 = (colToData("djo_etc5") + "").Trim();
        }
    }
}
