/*
 * Copies one row, chosen by its jy_auto value, from a monthly jy table into the ji table of the
 * same month when setup flag Setup204 is "Y" in any letter case. The first six characters of ymd
 * name both tables, and the statement runs against the database the caller passes. The copy
 * inserts NULL for jy_auto, stores the source key in jy_oauto and writes '0' to jy_changed.
 * Nothing is written when hanbang is true or the month prefix is not all digits.
 */
using cspModels;
using System.Linq;

namespace lanviNix
{
	// 청구내역(ji-date) 접근제어 클래스
	public class JiData
	{
		/// <summary>
		/// 업무일지의 jy 값을 복사하여 jy_auto만 Primary Key off을 하고 Database만 해당테이블에 넣어준다.
		/// </summary>
		public static void Replace(string database, string ymd, bool hanbang, long jyAuto)
		{
			// 청구명세서 복사하여 ji테이블에 넣어주기 (원 auto값은 jy_oauto에 보관)
			if (Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.Setup204) == "Y")
			{
				// Strings.Left does not throw on a shorter string; it returns what is there, so
				// ymd "12345678" gives "123456" and the tables ji123456 and jy123456.
				string rEFIC_YM = Microsoft.VisualBasic.Strings.Left(ymd, 6);
				// This check keeps the part of each table name taken from ymd to digits, since
				// those names go straight into the SQL text.
				if (!rEFIC_YM.All(char.IsDigit))
				{
					return;
				}
				string mstTable = string.Format("ji{0}", rEFIC_YM);
				string mstTableJy = string.Format("jy{0}", rEFIC_YM);
				// It is assigned only in the branch that goes on; the other branch returns, so
				// rSlt is always set when it is executed.
				string rSlt;

				if(!hanbang)
				{
					// The two column lists pair by position: the NULL in the first slot goes to
					// jy_auto, the source jy_auto to jy_oauto, and '0' to jy_changed. Adding a
					// column means adding it at the same position in both lists. jyAuto is a long,
					// so only digits are interpolated here.
					rSlt = $@"
REPLACE INTO {mstTable}(
  jy_auto, jy_oauto, jy_jrauto, jy_saup, jy_weibgu, jy_chart,
  jy_yuhyung, jy_jinchal, jy_dd, jy_ymd, jy_dup, jy_mcauto,
  jy_yscode, jy_myung, jy_gu, jy_wecode, jy_hcode, jy_mcode,
  jy_danga, jy_jumsu, jy_ilto, jy_haesu, jy_chongto, jy_htoyak,
  jy_yongbup, jy_simya, jy_extendcode, jy_gyobu, jy_kumak, jy_gumymd,
  jy_changeymd, jy_gschk, jy_username, jy_giwang, jy_dpgubun, jy_dpcode,
  jy_sutakkiho, jy_send, jy_bcode, jy_jcode, jy_bubcode, jy_chamgo,
  jy_bs, jy_rilto, jy_milto, jy_lilto, jy_dilto, jy_bilto,
  jy_ybchasu, jy_etc1, jy_etc2, jy_etc3, jy_etc4, jy_etc5,
  jy_ogu, jy_owecode, jy_oilto, jy_ohaesu, jy_ochongto, jy_oyongbup,
  jy_osimya, jy_ogonghyu, jy_ostat, jy_ogschk, jy_oextendcode, jy_ochamgo,
  jy_ogiwang, jy_odpgubun, jy_odpcode, jy_osend, jy_changed, jy_etc6,
  jy_etc7, jy_etc8, jy_etc9, jy_etc10, jy_etc11, jy_etc12,
  jy_etc13, jy_etc14, jy_etc15, jy_etc16, jy_etc17, jy_etc18,
  jy_etc19, jy_etc20, jy_dc, jy_orderday, jy_orderchongto, jy_tewonyak,
  jy_docdate, jy_dcdate, jy_pudate, jy_actdate, jy_docuser, jy_upuser, 
  jy_dcuser, jy_puuser, jy_actuser, jy_insign, jy_docsign, jy_upsign,
  jy_dcsign, jy_pusign, jy_actsign, jy_incert, jy_doccert, jy_upcert,
  jy_dccert, jy_pucert, jy_actcert, jy_ordernumber, jy_durnumber, jy_changeorder,
  jy_notpulv, jy_onotpulv, jy_etc21, jy_etc22, jy_etc23, 
  jy_etc24, jy_etc25, jy_etc26, jy_etc27, jy_etc28, jy_etc29, 
  jy_etc30, jy_jgubun
)
SELECT 
  NULL, jy_auto, jy_jrauto, jy_saup, jy_weibgu, jy_chart,
  jy_yuhyung, jy_jinchal, jy_dd, jy_ymd, jy_dup, jy_mcauto, 
  jy_yscode, jy_myung, jy_gu, jy_wecode, jy_hcode, jy_mcode, 
  jy_danga, jy_jumsu, jy_ilto, jy_haesu, jy_chongto, jy_htoyak,
  jy_yongbup, jy_simya, jy_extendcode, jy_gyobu, jy_kumak, jy_gumymd,
  jy_changeymd, jy_gschk, jy_username, jy_giwang, jy_dpgubun, jy_dpcode,
  jy_sutakkiho, jy_send, jy_bcode, jy_jcode, jy_bubcode, jy_chamgo,
  jy_bs, jy_rilto, jy_milto, jy_lilto, jy_dilto, jy_bilto,
  jy_ybchasu, jy_etc1, jy_etc2, jy_etc3, jy_etc4, jy_etc5,
  jy_ogu, jy_owecode, jy_oilto, jy_ohaesu, jy_ochongto, jy_oyongbup,
  jy_osimya, jy_ogonghyu, jy_ostat, jy_ogschk, jy_oextendcode, jy_ochamgo,
  jy_ogiwang, jy_odpgubun, jy_odpcode, jy_osend, '0', jy_etc6,
  jy_etc7, jy_etc8, jy_etc9, jy_etc10, jy_etc11, jy_etc12,
  jy_etc13, jy_etc14, jy_etc15, jy_etc16, jy_etc17, jy_etc18,
  jy_etc19, jy_etc20, jy_dc, jy_orderday, jy_orderchongto, jy_tewonyak,
  jy_docdate, jy_dcdate, jy_pudate, jy_actdate, jy_docuser, jy_upuser, 
  jy_dcuser, jy_puuser, jy_actuser, jy_insign, jy_docsign, jy_upsign,
  jy_dcsign, jy_pusign, jy_actsign, jy_incert, jy_doccert, jy_upcert,
  jy_dccert, jy_pucert, jy_actcert, jy_ordernumber, jy_durnumber, jy_changeorder,
  jy_notpulv, jy_onotpulv, jy_etc21, jy_etc22, jy_etc23, 
  jy_etc24, jy_etc25, jy_etc26, jy_etc27, jy_etc28, jy_etc29, 
  jy_etc30, jy_jgubun 
FROM {mstTableJy}
WHERE jy_auto = {jyAuto}";

				}
				else // 한방은 복제하지 않음
				{
					return;
				}
				
				// Unlike JhData, which uses WSREC.DBDir, this runs against the database argument,
				// and the execution result is not inspected.
				modCommon.My_EXECUTE(modCommon.myCon, rSlt, database);
			}
		}
	}
}
