/*
 * Reads user rows from the member table with My_SELECT on myCon and turns each DataRow into a
 * MemberModel. GetModel fetches one user by id, GetList fetches every row that matches an optional
 * extra condition, and GetUserSignImage uses GetModel to turn the stored user_sign column into an
 * Image.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DevComponents.DotNetBar.SuperGrid;
using FarPoint.Win.Spread;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System.Drawing.Printing;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class MemberData
    {
        public static MemberModel GetModel(string id, string fromQuery = "*", string whereQuery = null)
        {
            MemberModel rtnValue = default(MemberModel);
            // Only the id is escaped before it goes into the quoted literal. fromQuery and
            // whereQuery are inserted as given, so whereQuery must begin with a connector such as
            // AND.
            string safeId = id == null ? null : MySqlHelper.EscapeString(id);
            string strSql = string.Format(@"
SELECT {0} FROM member
WHERE user_id = '{1}' ", fromQuery, safeId);
            if (!string.IsNullOrEmpty(whereQuery)) strSql += whereQuery;

            DataTable dt = My_SELECT(myCon, strSql, WSREC.DBDir);
            // Only the first matching row is used; with no rows, the default MemberModel is
            // returned.
            if (dt.Rows.Count > 0)
            {
                rtnValue = new MemberModel(dt.Rows[0]);
            }
            dt.Dispose();

            return rtnValue;
        }

        public static List<MemberModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<MemberModel> rtnValue = new List<MemberModel>();

            string strSql = string.Format(@"
SELECT {0} FROM member
WHERE 1 = 1 ", fromQuery);
            // WHERE 1 = 1 lets whereQuery be appended directly when it starts with AND; with no
            // whereQuery, every row is returned.
            if (!string.IsNullOrEmpty(whereQuery)) strSql += whereQuery;

            DataTable dt = My_SELECT(myCon, strSql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    rtnValue.Add(new MemberModel(row));
                }
            }
            dt.Dispose();

            return rtnValue;
        }

        public static Image GetUserSignImage(string id)
        {
            // Selects only user_sign. If no user matches or the sign is null, the method returns
            // null.
            MemberModel mmrec = GetModel(id, "user_sign");
            Image rtnValue = null;
            if (mmrec.sign != null) rtnValue = new Bitmap(ImgLoad(mmrec.sign));
            return rtnValue;
        }
    }
}
