using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using static lanviNix.modCommon;

namespace lanviNix
{
    public partial class clsCert
    {
        /// <summary>
        /// 인증서 로그인: the certificate module (pelnodexEMRAuth.dll, class clsEMRAuth, the same module
        /// that drives the signing pad) asks the user for a certificate and its password. Without the
        /// module, or when the user cancels, the login fails. silent: no message on failure.
        /// </summary>
        public static bool Login(ref cspVarSetup.clsVarSetup.userRecord mUsrR, bool silent, bool reLogin)
        {
            object auth = DllReflection("pelnodexEMRAuth.dll", "clsEMRAuth");
            bool ok = false;
            if (auth != null)
            {
                ok = Conversions.ToBoolean(NewLateBinding.LateGet(auth, null, "EMRCertLogin", new object[] { mUsrR.ID, mUsrR.Name, reLogin }, null, null, null));
            }
            if (!ok && !silent)
            {
                Msg("인증서 로그인이 되지 않았습니다.!!", System.Windows.Forms.MessageBoxButtons.OK, 1, "");
            }
            mUsrR.certYes = ok;
            return ok;
        }

        /// <summary>
        /// 인증 요청: records the document (its XML) in emrcert{year of ymd}. With sign the
        /// certificate module signs the XML now and the row is stored certified (ec_status '1');
        /// otherwise it waits uncertified (ec_status '0', which blocks printing in EMRCertCheck).
        /// Returns false when nothing was stored or the signing failed.
        /// </summary>
        public static bool Request(cspVarSetup.clsVarSetup.userRecord mUsrR, string index, string code, string saup, string weibgu, string chart, string jinchal, string ymd, double eauto,
            string name, string suname, string sex, string age, string bscode, string xml, bool sign, string ecType)
        {
            if (string.IsNullOrEmpty(xml) || Strings.Len(ymd) < 4)
            {
                return false;
            }

            string signed = "";
            string cert = "";
            bool certified = false;
            if (sign)
            {
                object auth = DllReflection("pelnodexEMRAuth.dll", "clsEMRAuth");
                if (auth != null)
                {
                    object[] args = new object[] { xml, signed, cert };
                    bool[] copyBack = new bool[] { false, true, true };
                    certified = Conversions.ToBoolean(NewLateBinding.LateGet(auth, null, "EMRCertSign", args, null, null, copyBack));
                    if (copyBack[1]) signed = Conversions.ToString(args[1]);
                    if (copyBack[2]) cert = Conversions.ToString(args[2]);
                }
            }

            string tbl = "emrcert" + Strings.Left(ymd, 4);
            TableCreate(myCon, "emrcert", WSREC.DBDir, tbl);

            string ecDate = certified ? "DATE_FORMAT(now(),'%Y%m%d%H%i%s')" : "''";
            string sql = $@"
INSERT INTO {tbl} SET 
  ec_auto = NULL
, ec_date = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, ec_saup = '{Esc(saup)}'
, ec_weibgu = '{Esc(weibgu)}'
, ec_index = '{Esc(index)}'
, ec_code = '{Esc(code)}'
, ec_ymd = '{Esc(ymd)}'
, ec_chart = '{Esc(chart)}'
, ec_jinchal = '{Esc(jinchal)}'
, ec_check = '0'
, ec_eauto = {eauto}
, ec_suname = '{Esc(suname)}'
, ec_sex = '{Esc(sex)}'
, ec_age = '{Esc(age)}'
, ec_bscode = '{Esc(bscode)}'
, ec_program = '{Esc(name)}'
, ec_user = '{Esc(mUsrR.ID)}'
, ec_computer = '{Esc(COMNAME)}'
, ec_username = '{Esc(mUsrR.Name)}'
, ec_type = '{Esc(ecType)}'
, ec_status = '{(certified ? "1" : "0")}'
, ec_cert = '{Esc(cert)}'
, ec_decryption = NULL
, ec_encryption = '{Esc(signed)}'
, ec_ecuser = '{(certified ? Esc(mUsrR.ID) : "")}'
, ec_ecdate = {ecDate}
, ec_eccert = '{Esc(cert)}'
, ec_dc = '0'
, ec_dcuser = ''
, ec_dcdate = ''
, ec_dccert = ''
, ec_etc1 = ''
, ec_etc2 = ''
, ec_etc3 = ''
, ec_etc4 = ''
, ec_etc5 = ''
, ec_xml = '{Esc(xml)}' ";
            long auto = 0;
            My_EXECUTE(myCon, sql, WSREC.DBDir, ref auto);

            return auto > 0 && (certified || !sign);
        }

        private static string Esc(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }
    }
}
