/*
 * Holds one row of a user table, mapping each user_-prefixed column by name into a field. All
 * fields except sign are trimmed strings, and sign keeps the raw bytes of user_sign. Column lookup
 * goes through colSeek, so the constructor also works on rows that carry only some of the columns.
 */
using ConvenientLib.Common.Sqls;
using Dapper;
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;

namespace lanviNix
{
    public struct MemberModel
    {
        public string id;
        public string pass;
        public string jinchal;
        public string bu;
        public string name;
        public string jungji;
        public string part;
        /// <summary>
        /// Null when user_sign is absent or DBNull; otherwise the cell value is cast to byte[],
        /// which throws InvalidCastException if the column holds another type.
        /// </summary>
        public byte[] sign;
        public string signpath;
        public string etc1;
        public string etc2;
        public string indate;
        public string pwdate;
        public string etc3;
        public string etc4;
        public string etc5;
        public string certid;
        public string certpass;
        public string certdn;
        public string certssn;
        public string certstatus;
        public string certsymd;
        public string certeymd;
        public string certnumber;
        public string certdate;
        /// <summary>
        /// Written with @ because lock is a C# keyword; code outside refers to it as member.@lock.
        /// </summary>
        public string @lock;
        public string lockdate;
        public string prevpass;
        public string ymd;
        public string inmanager;
        public string upmanager;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public MemberModel(DataRow dRc)
        {
            // Returns null rather than throwing when the column is not in the row's table, which
            // lets partial SELECTs build a model.
            Func<object, object> colSeek = (colNm) =>
            {
                if (!dRc.Table.Columns.Contains(colNm.ToString()))
                {
                    return null;
                }

                return dRc[colNm.ToString()];
            };

            // Maps DBNull to null and passes anything else through. Only sign uses it, since the
            // string fields already turn DBNull into "" through concatenation.
            Func<object, object> isDBNull = (data) =>
            {
                return Information.IsDBNull(data) ? null : data;
            };

            // Each string field follows the same rule: a missing column or DBNull becomes "", and
            // any other value is converted with ToString and trimmed. A date column such as
            // user_indate therefore arrives in whatever text form its value's ToString produces.
            this.id = Strings.Trim((colSeek("user_id") + "").ToString());
            this.pass = Strings.Trim((colSeek("user_pass") + "").ToString());
            this.jinchal = Strings.Trim((colSeek("user_jinchal") + "").ToString());
            this.bu = Strings.Trim((colSeek("user_bu") + "").ToString());
            this.name = Strings.Trim((colSeek("user_name") + "").ToString());
            this.jungji = Strings.Trim((colSeek("user_jungji") + "").ToString());
            this.part = Strings.Trim((colSeek("user_part") + "").ToString());
            // No Trim or string conversion here, so the bytes stay as stored.
            this.sign = (byte[])isDBNull(colSeek("user_sign"));
            this.signpath = Strings.Trim((colSeek("user_signpath") + "").ToString());
            this.etc1 = Strings.Trim((colSeek("user_etc1") + "").ToString());
            this.etc2 = Strings.Trim((colSeek("user_etc2") + "").ToString());
            this.indate = Strings.Trim((colSeek("user_indate") + "").ToString());
            this.pwdate = Strings.Trim((colSeek("user_pwdate") + "").ToString());
            this.etc3 = Strings.Trim((colSeek("user_etc3") + "").ToString());
            this.etc4 = Strings.Trim((colSeek("user_etc4") + "").ToString());
            this.etc5 = Strings.Trim((colSeek("user_etc5") + "").ToString());
            this.certid = Strings.Trim((colSeek("user_certid") + "").ToString());
            this.certpass = Strings.Trim((colSeek("user_certpass") + "").ToString());
            this.certdn = Strings.Trim((colSeek("user_certdn") + "").ToString());
            this.certssn = Strings.Trim((colSeek("user_certssn") + "").ToString());
            this.certstatus = Strings.Trim((colSeek("user_certstatus") + "").ToString());
            this.certsymd = Strings.Trim((colSeek("user_certsymd") + "").ToString());
            this.certeymd = Strings.Trim((colSeek("user_certeymd") + "").ToString());
            this.certnumber = Strings.Trim((colSeek("user_certnumber") + "").ToString());
            this.certdate = Strings.Trim((colSeek("user_certdate") + "").ToString());
            this.@lock = Strings.Trim((colSeek("user_lock") + "").ToString());
            this.lockdate = Strings.Trim((colSeek("user_lockdate") + "").ToString());
            this.prevpass = Strings.Trim((colSeek("user_prevpass") + "").ToString());
            this.ymd = Strings.Trim((colSeek("user_ymd") + "").ToString());
            this.inmanager = Strings.Trim((colSeek("user_inmanager") + "").ToString());
            this.upmanager = Strings.Trim((colSeek("user_upmanager") + "").ToString());
            this.etc6 = Strings.Trim((colSeek("user_etc6") + "").ToString());
            this.etc7 = Strings.Trim((colSeek("user_etc7") + "").ToString());
            this.etc8 = Strings.Trim((colSeek("user_etc8") + "").ToString());
            this.etc9 = Strings.Trim((colSeek("user_etc9") + "").ToString());
            this.etc10 = Strings.Trim((colSeek("user_etc10") + "").ToString());
        }

    }
}
