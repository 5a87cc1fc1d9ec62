/*
 * Copies the gh_-prefixed columns of one DataRow into six trimmed string fields.
 */
using System;
using System.Data;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


// gh 테이블과 상응한다.
namespace lanviNix
{
    public struct GhModel
    {
        public string saup;
        public string ymd;
        public string doctor;
        public string movesu;
        public string jinsu;
        public string username;

        public GhModel(DataRow dRc)
            : this()
        {

            // Gives null for a column the row lacks. Concatenating with "" then turns that null,
            // or a DBNull, into "", so every field of a constructed GhModel is a non-null string.
            Func<string, object> GetRow = colNm => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;

            saup = Strings.Trim(Conversions.ToString(GetRow("gh_saup") + ""));
            ymd = Strings.Trim(Conversions.ToString(GetRow("gh_ymd") + ""));
            doctor = Strings.Trim(Conversions.ToString(GetRow("gh_doctor") + ""));
            movesu = Strings.Trim(Conversions.ToString(GetRow("gh_movesu") + ""));
            jinsu = Strings.Trim(Conversions.ToString(GetRow("gh_jinsu") + ""));
            username = Strings.Trim(Conversions.ToString(GetRow("gh_username") + ""));
        }
    }
}
