/*
 * Maps one DataRow of optometry data into a flat struct, reading each op_ column by name and
 * tolerating columns the query did not select. The constructor resets every field first, then
 * fills the row-backed ones. Sex, age and the gd/jd fields are left for other code to assign.
 * LastDate picks the update stamp when there is one and otherwise the insert stamp.
 */
using System;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public struct OptometryModel
    {
        public double auto;           // OP_AUTO
        public string saup;           // OP_SAUP
        public string chart;          // OP_CHART
        public string suname;         // OP_SUNAME
        public string ymd;            // OP_YMD
        public string weibgu;         // OP_WEIBGU
        public string yuhyung;        // OP_YUHYUNG
        public string jinchal;        // OP_JINCHAL
        public string kind;           // OP_KIND
        public string bo;             // OP_BO
        public string chk;            // OP_CHK
        public string add;            // OP_ADD
        public string state;          // OP_STATE
        public string gubun;          // OP_GUBUN
        public string sayu;           // OP_SAYU
        public string memo;           // OP_MEMO
        public string inUser;         // OP_INUSER
        public string inDate;         // OP_INDATE
        public string upUser;         // OP_UPUSER
        public string upDate;         // OP_UPDATE
        public int sort;              // OP_SORT
        public string dc;             // OP_DC
        public string dcUser;         // OP_DCUSER
        public string dcDate;         // OP_DCDATE

        /// <summary>
        /// These fields have no op_ column and the DataRow constructor never reads them, so they
        /// stay null or 0 until set directly.
        /// </summary>
        public string sex;            // 성별
        public string age;            // 나이

        public long gd_auto;          // 공단 AUTO
        public long jd_auto;          // 중재 AUTO  2021.03.23 추가
        public string jd_boryu;       // 중재 보류

        /// <summary>
        /// 검사일 반환 / 기존 모델의 string LastDate를 대체
        /// </summary>
        public string LastDate
        {
            get
            {
                // A null or empty upDate means the record was never updated, so the insert date
                // serves as the check date. With upDate "B" and inDate "A" the result is "B"; with
                // upDate "" it is "A".
                return string.IsNullOrEmpty(upDate) ? inDate : upDate;
            }
        }

        public OptometryModel(DataRow dR)
        {
            // Gives every field a value before any is read from the row, which a struct
            // constructor requires. It also leaves the fields not read below at null or 0.
            this = default;

            // Returns null both when the row's table lacks the column and when the cell is DBNull.
            // One helper therefore covers partial SELECT lists and empty cells alike.
            Func<string, object> col = columnNm =>
            {
                return dR.Table.Columns.Contains(columnNm) && !dR.IsNull(columnNm) ? dR[columnNm] : null;
            };

            // The VB conversion turns null into 0, so a missing or empty auto column yields 0
            // rather than an exception.
            auto = Conversions.ToDouble(col("op_auto"));
            saup = Conversions.ToString(col("op_saup"));
            chart = Conversions.ToString(col("op_chart"));
            suname = Conversions.ToString(col("op_suname"));
            ymd = Conversions.ToString(col("op_ymd"));
            weibgu = Conversions.ToString(col("op_weibgu"));
            yuhyung = Conversions.ToString(col("op_yuhyung"));
            jinchal = Conversions.ToString(col("op_jinchal"));
            kind = Conversions.ToString(col("op_kind"));
            bo = Conversions.ToString(col("op_bo"));
            chk = Conversions.ToString(col("op_chk"));
            add = Conversions.ToString(col("op_add"));
            state = Conversions.ToString(col("op_state"));
            gubun = Conversions.ToString(col("op_gubun"));
            sayu = Conversions.ToString(col("op_sayu"));
            memo = Conversions.ToString(col("op_memo"));
            inUser = Conversions.ToString(col("op_inuser"));
            inDate = Conversions.ToString(col("op_indate"));
            upUser = Conversions.ToString(col("op_upuser"));
            upDate = Conversions.ToString(col("op_update"));
            dc = Conversions.ToString(col("op_dc"));
            dcUser = Conversions.ToString(col("op_dcuser"));
            dcDate = Conversions.ToString(col("op_dcdate"));
            // Like auto, a missing or null sort becomes 0.
            sort = Conversions.ToInteger(col("op_sort"));
        }
    }
}
