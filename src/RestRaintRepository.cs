/*
 * Lists restraint rows, joined to it rows, in a date range where rr_efisign or rr_rlisign is still
 * empty, and writes a PNG-encoded sign image into those columns for chosen rr_auto keys.
 * GetBatchRRSignList passes the SQL from GetBatchRRSignQuery to modCommon.MyQuery on WSREC.DBDir.
 * UpdateRRSign turns the image into a string through ImageToBytes and modCommon.Blob_To_Str, then
 * issues up to two UPDATE statements. Every method is static and the class keeps no state.
 */
using System.IO;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class RestRaintRepository
    {
        public RestRaintRepository()
        {
        }

        /// <summary>
        /// Builds the SQL in a fixed order: the base SELECT and join, then the it date filter
        /// chosen by chkTeGubun, then the rr_ymd range and sign filters, then the optional Gubun,
        /// Jinchal and Station clauses. Symd, Eymd and Jinchal are escaped, and a null value
        /// becomes an empty string first.
        /// </summary>
        private static string GetBatchRRSignQuery(
            string chkTeGubun,
            string Symd,
            string Eymd,
            string Gubun,
            string Jinchal,
            string Station)
        {
            string symdValue = MySqlHelper.EscapeString(Symd ?? "");
            string eymdValue = MySqlHelper.EscapeString(Eymd ?? "");
            string jinchalValue = MySqlHelper.EscapeString(Jinchal ?? "");

            // The correlated subquery picks the bsh_bscode with the latest bsh_ymd on or before
            // Eymd for the same chart and it_ibymd. It is exposed under the alias rr_bscode.
            string sql = string.Format(@" SELECT rr_auto, rr_chart, rr_suname, rr_yuhyung, rr_jinchal, rr_ibymd, rr_ymd, rr_time, 
rr_efymd, rr_eftime, rr_efindicator, rr_efisign, rr_efperformer, rr_efpsign, 
rr_releaseymd, rr_releasetime, rr_rlindicator, rr_rlisign, rr_rlperformer, rr_rlpsign, rr_diagnosis, rr_field1, rr_field15, rr_sex, rr_age,
 (SELECT bsh_bscode FROM bsh WHERE bsh_chart = it_chart AND bsh_ibymd = it_ibymd AND bsh_ymd <= '{0}' ORDER BY bsh_ymd DESC LIMIT 1) rr_bscode          
FROM restraint, it 
                WHERE it_chart = rr_chart
                And rr_ibymd = it_ibymd ", eymdValue);

            // With "0", rows stay when it_teymd is empty or after Eymd, and it_gubun '2' is
            // excluded. Any other value, including null, keeps rows whose it_teymd is empty or on
            // or after Symd, with no it_gubun filter. So an it_teymd between Symd and Eymd passes
            // only the non-"0" branch.
            if (Operators.CompareString(chkTeGubun, "0", false) == 0)
            {
                sql += string.Format(@"And (it_ibymd <= '{0}' and (it_teymd = '' or (it_teymd <> '' and it_teymd > '{1}')))
               And it_gubun <> '2' ", eymdValue, eymdValue);
            }
            else
            {
                sql += string.Format(@"And (it_ibymd <= '{0}' and (it_teymd = '' or (it_teymd <> '' and it_teymd >= '{1}')))", eymdValue, symdValue);
            }
            // A row qualifies while either sign column is still empty and rr_dc is not '1'.
            sql += string.Format(@"   And rr_ymd >= '{0}'
                And rr_ymd <= '{1}' 
                And rr_dc <> '1' 
                and (rr_efisign = '' or rr_rlisign = '' ) ", (object)symdValue, (object)eymdValue);

            // CompareString treats null as "", so a null Gubun skips this clause just like an
            // empty one.
            if (Operators.CompareString(Gubun, "", false) != 0)
            {
                // Gubun goes into IN (...) exactly as given, so it must already be a
                // comma-separated list of quoted values.
                sql += string.Format(" AND rr_field1 in ({0}) ", Gubun);
            }

            if (Operators.CompareString(Jinchal, "", false) != 0)
            {
                sql += string.Format(" AND rr_jinchal = '{0}' ", jinchalValue);
            }

            if (Operators.CompareString(Station, "", false) != 0)
            {
                // Station also goes into IN as given. HAVING filters on the first three characters
                // of the rr_bscode alias.
                sql += string.Format(" HAVING LEFT(rr_bscode, 3) IN ({0}) ", (object)Station);
            }

            return sql;
        }

        public static List<RestRaintModel> GetBatchRRSignList(
            string chkTeGubun,
            string Symd,
            string Eymd,
            string Gubun,
            string Jinchal,
            string Station)
        {
            return modCommon.MyQuery<RestRaintModel>(GetBatchRRSignQuery(chkTeGubun, Symd, Eymd, Gubun, Jinchal, Station), modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Returns false and writes nothing when signImage is null, otherwise true. EfAutoList keys
        /// get the image in rr_efisign with rr_efindicator set to docName; RlAutoList keys get
        /// rr_rlisign and rr_rlindicator. An empty list skips its UPDATE, so two empty lists still
        /// return true.
        /// </summary>
        public static bool UpdateRRSign(
            List<double> EfAutoList,
            List<double> RlAutoList,
            string docName,
            Image signImage,
            string RYmd = "",
            string RTime = "")
        {
            bool result;

            if (signImage != null)
            {
                string strImg;
                // The Bitmap copy of signImage is encoded to PNG and disposed as soon as the
                // string is produced.
                using (Bitmap signBmp = new Bitmap(signImage))
                {
                    strImg = modCommon.Blob_To_Str(ImageToBytes(signBmp, System.Drawing.Imaging.ImageFormat.Png));
                }
                // Keys are joined for the IN list; for example, 12, 15 and 20 become 12,15,20.
                string strEfAutoList = string.Join(",", EfAutoList);
                string strRlAutoList = string.Join(",", RlAutoList);
                string sql;

                if (EfAutoList.Count > 0)
                {
                    sql = string.Format(@"UPDATE restraint SET rr_efisign = {0}, rr_efindicator = @docName WHERE rr_auto IN ({1});", strImg, strEfAutoList);
                    modCommon.DpExecute(modCommon.myCon, sql, new { docName }, modCommon.WSREC.DBDir);
                }

                if (RlAutoList.Count > 0)
                {
                    sql = string.Format(@"UPDATE restraint SET rr_rlisign = {0}, rr_rlindicator = @docName WHERE rr_auto IN ({1});", strImg, strRlAutoList);
                    modCommon.DpExecute(modCommon.myCon, sql, new { docName }, modCommon.WSREC.DBDir);
                }

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Saves bmp in imgFormat to an in-memory stream and returns that stream's full contents.
        /// </summary>
        private static byte[] ImageToBytes(Bitmap bmp, ImageFormat imgFormat)
        {
            byte[] result;

            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, imgFormat);
                result = ms.ToArray();
            }

            return result;
        }
    }

}
