/*
 * Carries one vcodeinsk row as ten trimmed strings and the integer dup, read from vis_ columns by
 * the DataRow constructor. Absent columns and database NULLs become "" for the strings and 0 for
 * dup.
 */
using System;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public struct VcodeinskModel
    {
        public string vcode;
        public string gubun;
        public string skcode;
        public int dup;
        public string vmyung;
        public string skmyung;
        public string etc1;
        public string etc2;
        public string etc3;
        public string skcode2;
        public string pathogen;

        public VcodeinskModel(DataRow dRc)
        {
            // Absent columns return null, which is not DBNull; the dup line depends on that
            // difference.
            Func<string, object> dGet = colNm =>
            {
                if (!dRc.Table.Columns.Contains(colNm))
                    // 해당 컬럼이 없으면 NULL 처리...
                    return null;

                return dRc[colNm];
            };
      
            vcode = Strings.Trim(Conversions.ToString(dGet("vis_vcode") + ""));
            gubun = Strings.Trim(Conversions.ToString(dGet("vis_gubun") + ""));
            skcode = Strings.Trim(Conversions.ToString(dGet("vis_skcode") + ""));
            // The DBNull check comes first because converting DBNull to an integer would throw; a
            // missing column returns null instead, which ToInteger turns into 0. Example: a NULL
            // vis_dup gives 0, and "3" gives 3.
            dup = dGet("vis_dup") is DBNull ? 0 : Conversions.ToInteger(dGet("vis_dup"));
            vmyung = Strings.Trim(Conversions.ToString(dGet("vis_vmyung") + ""));
            skmyung = Strings.Trim(Conversions.ToString(dGet("vis_skmyung") + ""));
            etc1 = Strings.Trim(Conversions.ToString(dGet("vis_etc1") + ""));
            etc2 = Strings.Trim(Conversions.ToString(dGet("vis_etc2") + ""));
            etc3 = Strings.Trim(Conversions.ToString(dGet("vis_etc3") + ""));
            skcode2 = Strings.Trim(Conversions.ToString(dGet("vis_skcode2") + ""));
            pathogen = Strings.Trim(Conversions.ToString(dGet("vis_pathogen") + ""));
        }
    }
}
