/*
 * Builds an EyeExamModel from one eyeexam row and compares two models field by field. ee_auto
 * becomes a long and every other column becomes a trimmed string. A column missing from the row's
 * table yields 0 or an empty string, so rows fetched with a narrow column list still construct.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct EyeExamModel
    {
        public long auto;
        public string chart;
        public string ymd;
        public string chk;
        public string state;
        public string jinchal;
        public string memo;
        public string memonext;
        public string inuser;
        public string indate;
        public string upuser;
        public string update;
        public string dcuser;
        public string dcdate;
        public string dc;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string memoRtf;

        public EyeExamModel(DataRow dRc)
        {
            var Fz = new Func<string, object>(colNm =>
            {
                return dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
            });
            // Concatenating with an empty string turns the null from a missing column into text
            // before the trim.
            var Tz = new Func<string, string>(colNm =>
            {
                return Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Fz(colNm), "")));
            });

            auto = Conversions.ToLong(Fz("ee_auto"));
            chart = Tz("ee_chart");
            ymd = Tz("ee_ymd");
            chk = Tz("ee_chk");
            state = Tz("ee_state");
            jinchal = Tz("ee_jinchal");
            memo = Tz("ee_memo");
            memoRtf = Tz("ee_memortf");
            memonext = Tz("ee_memonext");
            inuser = Tz("ee_inuser");
            indate = Tz("ee_indate");
            upuser = Tz("ee_upuser");
            update = Tz("ee_update");
            dcuser = Tz("ee_dcuser");
            dcdate = Tz("ee_dcdate");
            dc = Tz("ee_dc");
            etc1 = Tz("ee_etc1");
            etc2 = Tz("ee_etc2");
            etc3 = Tz("ee_etc3");
            etc4 = Tz("ee_etc4");
            etc5 = Tz("ee_etc5");
        }

        public static bool IsEqual(EyeExamModel a, EyeExamModel b)
        {
            // Only chart, ymd, chk, memo, memonext, jinchal, update and dc are compared. The
            // fields auto, state, memoRtf, inuser, indate, upuser, dcuser, dcdate and etc1 to etc5
            // are ignored. Strings are compared with ==, so case matters and null differs from an
            // empty string.
            return
            a.chart == b.chart &&
            a.ymd == b.ymd &&
            a.chk == b.chk &&
            a.memo == b.memo &&
            a.memonext == b.memonext &&
            a.jinchal == b.jinchal &&
            a.update == b.update &&
            a.dc == b.dc;
        }
    }
}
