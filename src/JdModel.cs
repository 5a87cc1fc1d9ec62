/*
 * Copies one data row into a value type with one field per jd_-prefixed column, so callers can
 * read a record by field instead of by column name. The constructor looks up each column through a
 * local helper that returns null when the row's table lacks that column. It turns every text value
 * into a trimmed string, and converts only the numeric key to a long. A table with only some of
 * these columns still yields a full model, and its absent text fields become empty strings.
 */
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// Being a struct, a copy duplicates every field, and a default instance built without the
    /// constructor has null strings and auto 0, unlike one built from a row.
    /// </summary>
    public struct JdModel
    {
        public long auto;
        public string ymd;
        public string time;
        public string chart;
        public string jinchal;
        public string saup;
        public string check;
        public string suname;
        public string jumin;
        public string sex;
        public string nai;
        public string boryu;
        public string yuhyung;
        public string chYmd;                //  병록작성일
        public string gubun;                //  수납업무에 따른 구분(수납,변경,취소 등)
        public string sayu;
        public string userName;
        public string er;
        public string chojae;
        public string chojae1;
        public string gongsang;
        public string yewe;
        public string med;
        public string inj;
        public string lab;
        public string pt;
        public string xray;
        public string indate;
        public string update;
        public string dcdate;
        public string qualify;
        public string revisit;
        public string consultation;
        public string status;
        public string fromJinchal;
        public string request;
        public string consult;
        public string ddnonftf;
        public string ddpay;                   //  정액부담금
        public string ddJinComplete;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        public string etc16;
        public string etc17;
        public string etc18;
        public string etc19;
        public string etc20;
        public string etc21;
        public string etc22;        // 새로운 공단자동분류 포맷 2011.05
        public string etc23;        // 새로운 공단자동분류 포맷 2011.05
        public string etc24;        // 새로운 공단자동분류 포맷 2011.05
        public string etc25;        // 새로운 공단자동분류 포맷  2011.05
        /// <summary>
        /// The row must be non-null because the helper reads dR.Table on its first lookup; as a
        /// struct constructor it has to assign every field before returning.
        /// </summary>
        public JdModel(DataRow dR)
        {
            #region "DataRow 검토후 없으면 null을 돌려줍니다."

            // DataColumnCollection.Contains matches names case-insensitively, so "jd_userName"
            // also finds a column named "jd_username"; a present column returns its cell object,
            // which may be DBNull.Value.
            Func<string, object> getDataRow = (columnName) =>
            {
                if (!dR.Table.Columns.Contains(columnName))
                {
                    // Returning null instead of throwing lets a partial column set reach the
                    // conversions below, which map it to zero or an empty string.
                    return null;
                }
                else
                {
                    return dR[columnName];
                }
            };
            #endregion

            // Convert.ToInt64(null) gives 0, so a row without jd_auto yields auto 0; a DBNull cell
            // throws InvalidCastException and non-numeric text throws FormatException, aborting
            // the whole construction.
            this.auto = Convert.ToInt64(getDataRow("jd_auto"));
            // Concatenating with "" turns both null and DBNull.Value into "", so Trim never sees
            // null; a padded cell "A1  " becomes "A1".
            this.ymd = ((getDataRow("jd_ymd") + "")).Trim();
            this.time = ((getDataRow("jd_time") + "")).Trim();
            this.chart = ((getDataRow("jd_chart") + "")).Trim();
            this.jinchal = ((getDataRow("jd_jinchal") + "")).Trim();
            this.saup = ((getDataRow("jd_saup") + "")).Trim();
            this.check = ((getDataRow("jd_check") + "")).Trim();
            this.suname = ((getDataRow("jd_suname") + "")).Trim();
            this.jumin = ((getDataRow("jd_jumin") + "")).Trim();
            this.sex = ((getDataRow("jd_sex") + "")).Trim();
            this.nai = ((getDataRow("jd_nai") + "")).Trim();
            this.boryu = ((getDataRow("jd_boryu") + "")).Trim();
            this.yuhyung = ((getDataRow("jd_yuhyung") + "")).Trim();
            this.chYmd = ((getDataRow("jd_chymd") + "")).Trim();
            this.gubun = ((getDataRow("jd_gubun") + "")).Trim();
            this.sayu = ((getDataRow("jd_sayu") + "")).Trim();
            this.userName = ((getDataRow("jd_userName") + "")).Trim();
            this.er = ((getDataRow("jd_er") + "")).Trim();
            this.chojae = ((getDataRow("jd_chojae") + "")).Trim();
            this.chojae1 = ((getDataRow("jd_chojae1") + "")).Trim();
            this.gongsang = ((getDataRow("jd_gongsang") + "")).Trim();
            this.yewe = ((getDataRow("jd_yewe") + "")).Trim();
            this.med = ((getDataRow("jd_med") + "")).Trim();
            this.inj = ((getDataRow("jd_inj") + "")).Trim();
            this.lab = ((getDataRow("jd_lab") + "")).Trim();
            this.pt = ((getDataRow("jd_pt") + "")).Trim();
            this.xray = ((getDataRow("jd_xray") + "")).Trim();
            this.indate = ((getDataRow("jd_indate") + "")).Trim();
            this.update = ((getDataRow("jd_update") + "")).Trim();
            this.dcdate = ((getDataRow("jd_dcdate") + "")).Trim();
            this.qualify = ((getDataRow("jd_qualify") + "")).Trim();
            this.revisit = ((getDataRow("jd_revisit") + "")).Trim();
            this.consultation = ((getDataRow("jd_consultation") + "")).Trim();
            this.status = ((getDataRow("jd_status") + "")).Trim();
            this.fromJinchal = ((getDataRow("jd_fromJinchal") + "")).Trim();
            this.request = ((getDataRow("jd_request") + "")).Trim();
            this.consult = ((getDataRow("jd_consult") + "")).Trim();
            this.ddnonftf = ((getDataRow("jd_ddnonftf") + "")).Trim();
            this.ddpay = ((getDataRow("jd_ddpay") + "")).Trim();
            this.ddJinComplete = ((getDataRow("jd_ddJinComplete") + "")).Trim();
            // The numbered etc fields follow the same rule: each comes from the column of the same
            // number and is "" when that column is absent or null.
            this.etc1 = ((getDataRow("jd_etc1") + "")).Trim();
            this.etc2 = ((getDataRow("jd_etc2") + "")).Trim();
            this.etc3 = ((getDataRow("jd_etc3") + "")).Trim();
            this.etc4 = ((getDataRow("jd_etc4") + "")).Trim();
            this.etc5 = ((getDataRow("jd_etc5") + "")).Trim();
            this.etc6 = ((getDataRow("jd_etc6") + "")).Trim();
            this.etc7 = ((getDataRow("jd_etc7") + "")).Trim();
            this.etc8 = ((getDataRow("jd_etc8") + "")).Trim();
            this.etc9 = ((getDataRow("jd_etc9") + "")).Trim();
            this.etc10 = ((getDataRow("jd_etc10") + "")).Trim();
            this.etc11 = ((getDataRow("jd_etc11") + "")).Trim();
            this.etc12 = ((getDataRow("jd_etc12") + "")).Trim();
            this.etc13 = ((getDataRow("jd_etc13") + "")).Trim();
            this.etc14 = ((getDataRow("jd_etc14") + "")).Trim();
            this.etc15 = ((getDataRow("jd_etc15") + "")).Trim();
            this.etc16 = ((getDataRow("jd_etc16") + "")).Trim();
            this.etc17 = ((getDataRow("jd_etc17") + "")).Trim();
            this.etc18 = ((getDataRow("jd_etc18") + "")).Trim();
            this.etc19 = ((getDataRow("jd_etc19") + "")).Trim();
            this.etc20 = ((getDataRow("jd_etc20") + "")).Trim();
            this.etc21 = ((getDataRow("jd_etc21") + "")).Trim();
            this.etc22 = ((getDataRow("jd_etc22") + "")).Trim(); // 새로운 공단자동분류 포맷  2011.05
            this.etc23 = ((getDataRow("jd_etc23") + "")).Trim(); // 새로운 공단자동분류 포맷  2011.05
            this.etc24 = ((getDataRow("jd_etc24") + "")).Trim(); // 새로운 공단자동분류 포맷  2011.05
            // After this assignment every string field holds a non-null trimmed value, which is
            // what distinguishes a row-built model from a default one.
            this.etc25 = ((getDataRow("jd_etc25") + "")).Trim(); // 새로운 공단자동분류 포맷  2011.05
        }
    }
}
