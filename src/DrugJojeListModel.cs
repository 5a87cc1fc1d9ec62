/*
 * Turns one drug list data row into a value-type record whose fields mirror the djl_-prefixed
 * columns. The constructor reads each column through a local lookup, so a row that lacks a column
 * still builds: text fields end up empty and number fields zero. Nothing here queries the
 * database; callers supply the row.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public struct DrugJojeListModel
    {
        public int auto;
        public string jojeymd;
        public string jojeno;
        public string gubun;
        public string gdgubun;
        public int gdauto;
        public int chauto;
        public string saup;
        public string ymd;
        public string chart;
        public string suname;
        public string yuhyung;
        public string jinchal;
        public string weibgu;
        public string yscode;
        public string myung;
        public double ilto;
        public int haesu;
        public int chongto;
        public string chk;
        public string userno;
        public string refuserno;
        public string dc;
        public string dcuser;
        public string dcdate;
        public string dcchk;
        public string dcgubun;
        public string memo;

        public DrugJojeListModel(DataRow dRc)
        {
            // Returns null instead of throwing when the row's table has no such column, which lets
            // partial SELECT lists feed this constructor.
            Func<string, object> colToData = (string colNm) =>
            {
                if (!dRc.Table.Columns.Contains(colNm))
                {
                    return null;
                }

                return dRc[colNm];
            };

            // Convert.ToInt32 turns a null from a missing column into 0, but a DBNull.Value stored
            // in the column throws InvalidCastException; the same holds for the other numeric
            // fields.
            auto = Convert.ToInt32(colToData("djl_auto"));
            // Adding an empty string maps null and DBNull alike to "", so every text field is
            // non-null after construction, and Trim strips padding, e.g. "  A01 " becomes "A01".
            jojeymd = (colToData("djl_jojeymd") + "").Trim();
            jojeno = (colToData("djl_jojeno") + "").Trim();
            gubun = (colToData("djl_gubun") + "").Trim();
            gdgubun = (colToData("djl_gdgubun") + "").Trim();
            gdauto = Convert.ToInt32(colToData("djl_gdauto"));
            chauto = Convert.ToInt32(colToData("djl_chauto"));
            saup = (colToData("djl_saup") + "").Trim();
            ymd = (colToData("djl_ymd") + "").Trim();
            chart = (colToData("djl_chart") + "").Trim();
            suname = (colToData("djl_suname") + "").Trim();
            yuhyung = (colToData("djl_yuhyung") + "").Trim();
            jinchal = (colToData("djl_jinchal") + "").Trim();
            weibgu = (colToData("djl_weibgu") + "").Trim();
            yscode = (colToData("djl_yscode") + "").Trim();
            myung = (colToData("djl_myung") + "").Trim();
            ilto = Convert.ToDouble(colToData("djl_ilto"));
            haesu = Convert.ToInt32(colToData("djl_haesu"));
            chongto = Convert.ToInt32(colToData("djl_chongto"));
            chk = (colToData("djl_chk") + "").Trim();
            userno = (colToData("djl_userno") + "").Trim();
            refuserno = (colToData("djl_refuserno") + "").Trim();
            dc = (colToData("djl_dc") + "").Trim();
            dcuser = (colToData("djl_dcuser") + "").Trim();
            dcdate = (colToData("djl_dcdate") + "").Trim();
            dcchk = (colToData("djl_dcchk") + "").Trim();
            dcgubun = (colToData("djl_dcgubun") + "").Trim();
            memo = (colToData("djl_memo") + "").Trim();
        }
    }
}
