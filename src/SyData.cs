/*
 * Copies one row, chosen by jy_auto, from a monthly jy table into the sy table of the same month
 * using a single MySQL REPLACE ... SELECT. An existing sy row with the same key is therefore
 * replaced rather than duplicated. Most sy columns take the matching jy column, while a few are
 * stamped by the call: gubun, the current server time, the program name, the machine name, a dc
 * value of '0' and empty delete fields. When hanbang is true nothing is written.
 */
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix;

public class SyData
{
  public static void Replace(string gubun, string programName, string database, string ymd, bool hanbang, long jyAuto)
  {
    // The first six characters of ymd pick the month tables; for ymd 12345678 the statement reads
    // jy123456 and writes sy123456.
    string yyyymm = Strings.Left(ymd, 6);

    string syTable = $"sy{yyyymm}";
    string jyTable = $"jy{yyyymm}";
    // These three text values go through modCommon.SqlStr because they are embedded inside quotes
    // in the statement.
    string currentUser = modCommon.SqlStr(lanviNix.My.MyProject.Computer.Name);
    string safeGubun = modCommon.SqlStr(gubun);
    string safeProgramName = modCommon.SqlStr(programName);

    string sql;

    if (hanbang)
    {
      return;
    }
    else
    {
      // Columns pair by position, so both lists must keep the same count and order when one is
      // added or moved. DATE_FORMAT gives sy_time a 14-digit year-to-second stamp. If no jy row
      // matches jyAuto, nothing is inserted.
      sql = $@"
REPLACE INTO {syTable}(
  sy_jyauto, sy_saup, sy_weibgu, sy_chart, sy_yuhyung, sy_jinchal,
  sy_dd, sy_ymd, sy_gubun, sy_time, sy_dup, sy_yscode,
  sy_myung, sy_gu, sy_wecode, sy_hcode, sy_mcode, sy_danga,
  sy_jumsu, sy_ilto, sy_haesu, sy_chongto, sy_htoyak, sy_yongbup,
  sy_simya, sy_extendcode, sy_gyobu, sy_kumak, sy_gumymd, sy_changeymd,
  sy_gschk, sy_username, sy_deletetime, sy_deleteuser, sy_etc1, sy_etc2,
  sy_etc3, sy_giwang, sy_dpgubun, sy_sutakgu, sy_sutakkiho, sy_send,
  sy_bcode, sy_jcode, sy_bubcode, sy_chamgo, sy_bs, sy_rilto,
  sy_milto, sy_lilto, sy_dilto, sy_bilto, sy_ybchasu, sy_etc4,
  sy_etc5, sy_dc, sy_ogu, sy_owecode, sy_oilto, sy_ohaesu,
  sy_ochongto, sy_oyongbup, sy_osimya, sy_ogonghyu, sy_ostat, sy_ogschk,
  sy_oextendcode, sy_ochamgo, sy_ogiwang, sy_odpgubun, sy_odpcode, sy_osend,
  sy_docdate, sy_dcdate, sy_docuser, sy_dcuser, sy_insign, sy_docsign,
  sy_upsign, sy_dcsign, sy_incert, sy_doccert, sy_upcert, sy_dccert,
  sy_etc6, sy_etc7, sy_etc8, sy_etc9, sy_etc10, sy_etc11,
  sy_etc12, sy_etc13, sy_etc14, sy_etc15, sy_etc16, sy_etc17,
  sy_etc18, sy_etc19, sy_etc20, sy_etc21, sy_etc22, sy_etc23,
  sy_etc24, sy_etc25, sy_etc26, sy_etc27, sy_etc28, sy_etc29,
  sy_etc30, sy_jgubun 
)
SELECT 
  jy_auto, jy_saup, jy_weibgu, jy_chart, jy_yuhyung, jy_jinchal,
  jy_dd, jy_ymd, '{safeGubun}', DATE_FORMAT(now(),'%Y%m%d%H%i%s'), jy_dup, jy_yscode,
  jy_myung, jy_gu, jy_wecode, jy_hcode, jy_mcode, jy_danga, 
  jy_jumsu, jy_ilto, jy_haesu, jy_chongto, jy_htoyak, jy_yongbup,
  jy_simya, jy_extendcode, jy_gyobu, jy_kumak, jy_gumymd, jy_changeymd,
  jy_gschk, jy_username, '', '', jy_etc1, jy_etc2,
  jy_etc3, jy_giwang, jy_dpgubun, jy_dpcode, jy_sutakkiho, jy_send,
  jy_bcode, jy_jcode, jy_bubcode, jy_chamgo, jy_bs, jy_rilto,
  jy_milto, jy_lilto, jy_dilto, jy_bilto, jy_ybchasu, '{safeProgramName}',
  '{currentUser}', '0', jy_ogu, jy_owecode, jy_oilto, jy_ohaesu,
  jy_ochongto, jy_oyongbup, jy_osimya, jy_ogonghyu, jy_ostat, jy_ogschk,
  jy_oextendcode, jy_ochamgo, jy_ogiwang, jy_odpgubun, jy_odpcode, jy_osend,
  jy_docdate, jy_dcdate, jy_docuser, jy_dcuser, jy_insign, jy_docsign,
  jy_upsign, jy_dcsign, jy_incert, jy_doccert, jy_upcert, jy_dccert,
  jy_etc6, jy_etc7, jy_etc8, jy_etc9, jy_etc10, jy_etc11,
  jy_etc12, jy_etc13, jy_etc14, jy_etc15, jy_etc16, jy_etc17,
  jy_etc18, jy_etc19, jy_etc20, jy_etc21, jy_etc22, jy_etc23,
  jy_etc24, jy_etc25, jy_etc26, jy_etc27, jy_etc28, jy_etc29,
  jy_etc30, jy_jgubun
FROM {jyTable}
WHERE jy_auto = {jyAuto}";
    }

    modCommon.My_EXECUTE(modCommon.myCon, sql, database);
  }
}
