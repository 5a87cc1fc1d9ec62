using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace lanviNix {
    /// <summary>
    /// 응용프로그램 관림
    /// </summary>
    public class clsApp {
        /// <summary>
        /// 마지막 선택 차트 정보를 baselist의 app_selectedchart 항목에 저장.
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Saup"></param>
        /// <param name="Chart"></param>
        /// <param name="Suname"></param>
        /// <param name="Weibgu"></param>
        /// <param name="Ymd"></param>
        /// <param name="Yuhyung"></param>
        /// <param name="Jinchal"></param>
        /// <param name="Sex"></param>
        /// <param name="birthDay"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Bscode"></param>
        public static void SelectedChart(string ID, string Saup = "", string Chart = "", string Suname = "", string Weibgu = "",
            string Ymd = "", string Yuhyung = "", string Jinchal = "", string Sex = "", string birthDay = "", string Ibymd = "", string Bscode = "") {
            // The fields are joined with '|' in a fixed order of eleven slots. Readers that split
            // bl_etc1 depend on that order, and a '|' inside any value would shift every later
            // field.
            string sData = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}",
                Saup, Chart, Suname, Weibgu, Ymd, Yuhyung, Jinchal, Sex, birthDay, Ibymd, Bscode);
            // REPLACE keeps one row per ID under 'app_selectedchart', so each call overwrites that
            // ID's last selection. bl_etc2 holds the save time as yyyyMMddHHmmss, for example
            // 20240131142530.
            string SQL = $@"REPLACE baselist SET 
                 bl_gubun = 'app_selectedchart'
                ,bl_code = '{(ID == null ? null : MySqlHelper.EscapeString(ID))}'
                ,bl_myung = ''
                ,bl_etc1 = '{MySqlHelper.EscapeString(sData)}'
                ,bl_etc2 = DATE_FORMAT(now(), '%Y%m%d%H%i%s')";
            modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
        }
    } // end of global module clsApp
}
