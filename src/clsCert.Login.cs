using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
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

            string sql = $@"
INSERT INTO {tbl} SET 
  ec_auto = NULL
, ec_date = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, ec_saup = @saup, ec_weibgu = @weibgu, ec_index = @index, ec_code = @code, ec_ymd = @ymd
, ec_chart = @chart, ec_jinchal = @jinchal, ec_check = '0', ec_eauto = @eauto
, ec_suname = @suname, ec_sex = @sex, ec_age = @age, ec_bscode = @bscode, ec_program = @name
, ec_user = @user, ec_computer = @computer, ec_username = @userName, ec_type = @ecType
, ec_status = @status, ec_cert = @cert, ec_decryption = NULL, ec_encryption = @signed
, ec_ecuser = @ecUser, ec_ecdate = IF(@certified, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '')
, ec_eccert = @cert, ec_dc = '0', ec_dcuser = '', ec_dcdate = '', ec_dccert = ''
, ec_etc1 = '', ec_etc2 = '', ec_etc3 = '', ec_etc4 = '', ec_etc5 = ''
, ec_xml = @xml ";
            long auto = DpExecute(myCon, sql, new
            {
                saup, weibgu, index, code, ymd, chart, jinchal, eauto, suname, sex, age, bscode, name,
                user = mUsrR.ID, computer = COMNAME, userName = mUsrR.Name, ecType,
                status = certified ? "1" : "0", cert, signed, ecUser = certified ? mUsrR.ID : "", certified, xml
            }, WSREC.DBDir);

            return auto > 0 && (certified || !sign);
        }
    }
}
