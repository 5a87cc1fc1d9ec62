/*
 * Holds one row of the me table as trimmed strings, read from a DataRow by looking up each
 * me_-prefixed column by name.
 */
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// As a struct, a default MeModel, such as the one MeData.GetModel returns on no match, has
    /// every field null rather than empty.
    /// </summary>
    public struct MeModel
    {
        public string ymd;
        public string gubun;
        public string songsin;
        public string susin;
        public string time;
        public string neyong;
        public string chk;
        public string datagubun;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        /// <summary>
        /// Works on partial result sets: colSeek returns null for any column the row's table lacks,
        /// so a SELECT of only some columns still constructs. Concatenating with "" turns both that
        /// null and a DBNull value into an empty string, so every field ends up non-null. For
        /// example, a missing me_etc3 column gives etc3 = "", and " 0 " in me_chk gives chk = "0"
        /// after Trim.
        /// </summary>
        public MeModel(DataRow dRc)
        {
            Func<object, object> colSeek = (colNm) =>
            {
                if (!dRc.Table.Columns.Contains(colNm.ToString()))
                {
                    return null;
                }

                return dRc[colNm.ToString()];
            };

            Func<object, object> isDBNull = (data) =>
            {
                return Microsoft.VisualBasic.Information.IsDBNull(data) ? null : data;
            };

            this.ymd = Microsoft.VisualBasic.Strings.Trim((colSeek("me_ymd") + "").ToString());
            this.gubun = Microsoft.VisualBasic.Strings.Trim((colSeek("me_gubun") + "").ToString());
            this.songsin = Microsoft.VisualBasic.Strings.Trim((colSeek("me_songsin") + "").ToString());
            this.susin = Microsoft.VisualBasic.Strings.Trim((colSeek("me_susin") + "").ToString());
            this.time = Microsoft.VisualBasic.Strings.Trim((colSeek("me_time") + "").ToString());
            this.neyong = Microsoft.VisualBasic.Strings.Trim((colSeek("me_neyong") + "").ToString());
            this.chk = Microsoft.VisualBasic.Strings.Trim((colSeek("me_chk") + "").ToString());
            this.datagubun = Microsoft.VisualBasic.Strings.Trim((colSeek("me_datagubun") + "").ToString());
            this.etc1 = Microsoft.VisualBasic.Strings.Trim((colSeek("me_etc1") + "").ToString());
            this.etc2 = Microsoft.VisualBasic.Strings.Trim((colSeek("me_etc2") + "").ToString());
            this.etc3 = Microsoft.VisualBasic.Strings.Trim((colSeek("me_etc3") + "").ToString());
            this.etc4 = Microsoft.VisualBasic.Strings.Trim((colSeek("me_etc4") + "").ToString());
            this.etc5 = Microsoft.VisualBasic.Strings.Trim((colSeek("me_etc5") + "").ToString());
        }
    }
}
