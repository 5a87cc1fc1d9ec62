/*
 * Decides whether a client update is pending and whether this institution is flagged for CPM test
 * uploads. IsUpdateExists looks for a version row between the client version in SuClient.ini and
 * modCommon.WSREC.Setup59; CPMTestUpChk finds today's business and looks up its Yoyangno in the cs
 * table of the "cpm" server. Both return false when their query throws.
 */
using System;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// version_list 테이블 관련 쿼리 모음
    /// </summary>
    public class VersionListRepository
    {
        public static bool IsUpdateExists()
        {
            // The parameterless form checks the production table.
            return IsUpdateExists(false);
        }
        public static bool IsUpdateExists(bool isTest)
        {
            string table;

            if (isTest == true)
            {
                table = "versionlist_test";
            }
            else
            {
                table = "versionlist";
            }
            
            var InitVersion = modCommon.IniFile_Read( Application.StartupPath + "\\SuClient.ini", "0002", "150"); // SU 클라이언트 버전

            try
            {
                // Both bounds are quoted text, so a row counts when vl_version is above the INI
                // value, at most Setup59, and vl_etc2 is not '1'.
                var sql = $@"
      SELECT 1 FROM {table} 
      WHERE vl_version > '{Escape(InitVersion)}' 
      AND vl_version <= '{Escape(Convert.ToString(modCommon.WSREC.Setup59))}'
      AND (vl_etc2 is NULL OR vl_etc2 <> '1') ";
                using (var r = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
                {
                    // True as soon as one row is read.
                    return r.Read();
                }
            }
            catch(Exception ex)
            {

            }

            return false;
        }
        // 보건소 CPM 테스트 업로드 대상 여부 확인 (cs_testupdate = '1')
        public static bool CPMTestUpChk()
        {
            var ymd = System.DateTime.Now.ToString("yyyyMMdd");
            var sno = modCommon.DoctorSaupSeek(ymd);

            // No Yoyangno for today's business means nothing to look up, so false.
            if (string.IsNullOrEmpty(modCommon.WKSREC[Convert.ToInt32(sno)].Yoyangno))
            {
                return false;
            }
            else
            {
                try
                {
                    var YOYANGNO = modCommon.WKSREC[Convert.ToInt32(sno)].Yoyangno;

                    var sql = $@" SELECT cs_testupdate FROM cs 
      WHERE cs_gubun = '001'
      AND cs_code = '{Escape(YOYANGNO)}'
      AND (cs_lymd >= '{ymd}' OR cs_lymd = '' )
      AND (cs_jungji >= '{ymd}' or cs_jungji = '')
      AND cs_etc15 <> '1' ";

                    using (var db = new CsMariaServer("cpm"))
                    {
                        var dt = db.GetDataTable(sql);

                        if (dt.Rows.Count > 0)
                        {
                            // Only the first row is read; appending "" turns a DBNull into text,
                            // so only a trimmed "1" returns true.
                            if (Strings.Trim(Convert.ToString(dt.Rows[0]["cs_testupdate"] + "")) == "1")
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    };
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        private static string Escape(string value)
        {
            // Null stays null; other text goes through MySqlHelper.EscapeString before being
            // placed inside quoted literals.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}
