/*
 * Decides whether a user must sign in with a certificate before saving or deleting, based on the
 * Setup30 and Setup32 settings. It stores the outcome on the user record, which is passed by
 * reference. SetCertSetting first derives certSave and certIndex. Check and Permission then use
 * certIndex to decide whether to call Login, ask the user, or rely on an earlier result.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static lanviNix.modCommon;

namespace lanviNix
{
    public partial class clsCert
    {
        public static bool RequestE(cspVarSetup.clsVarSetup.userRecord mUsrR, SaveLogKind kind, RequestKind reqkind, Cert.RequestKey key, string code = null, string name = null)
        {
            var reqInfo = new Cert.CertRequest(mUsrR, kind, reqkind, key, code, name);
            // A request that fails to build is reported as false and is never sent.
            if (!reqInfo.ok) return false;

            return reqInfo.Request();
        }

        public static bool Check(ref cspVarSetup.clsVarSetup.userRecord mUsrR)
        {
            // '인증서 안심체크' 사용하도록 설정된 경우만 체크함.
            if (Strings.UCase(WSREC.Setup30) == "Y")
            {
                SetCertSetting(ref mUsrR);
                switch (mUsrR.certIndex)
                {
                    case 1:
                        // Mode 1 runs Login here but ignores its result. Permission logs in again
                        // for mode 1 when a save or delete needs it.
                        clsCert.Login(ref mUsrR, true, false);
                        break;
                    case 2:
                    case 3:
                        // Answering No still returns true. certYes keeps its old value, and
                        // Permission later blocks the save in mode 2.
                        if (Msg(" 인증서로그인 하시겠습니까?\r\n\r\n 인증서 로그인을 하지 않으면 저장(삭제) 할 수 없습니다.!!", MessageBoxButtons.YesNo, 1, "") == DialogResult.Yes)
                        {
                            mUsrR.certYes = clsCert.Login(ref mUsrR, false, false);
                            if (!mUsrR.certYes)
                            {
                                return false;
                            }
                        }
                        break;
                }
            }

            return true;
        }

        public static bool Permission(ref cspVarSetup.clsVarSetup.userRecord mUsrR)
        {
            return Permission(ref mUsrR, false);
        }

        public static bool Permission(ref cspVarSetup.clsVarSetup.userRecord mUsrR, bool isDelete)
        {
            bool RetValue = true;

            SetCertSetting(ref mUsrR);
            if (mUsrR.certSave || isDelete)
            {
                switch (mUsrR.certIndex)
                {
                    case 1:
                        mUsrR.certYes = clsCert.Login(ref mUsrR, false, false);
                        if (!mUsrR.certYes)
                        {
                            Msg("인증서 로그인을 하지 않으면 저장할 수 없습니다.!!", MessageBoxButtons.OK, 1, "");
                            RetValue = false;
                        }
                        break;
                    case 2:
                        // Mode 2 does not log in again; it relies on the certYes value set earlier
                        // by Check. Mode 3 passes without any check.
                        if (!mUsrR.certYes)
                        {
                            Msg("인증서 로그인을 하지 않으면 저장할 수 없습니다.!!", MessageBoxButtons.OK, 1, "");
                            RetValue = false;
                        }
                        break;
                }
            }

            return RetValue;
        }

        public static void SetCertSetting(ref cspVarSetup.clsVarSetup.userRecord mUsrR)
        {
            // certSave needs Setup30 to be exactly "Y" (unlike the UCase check in Check) and
            // Setup32 to be "1". certIndex is changed only when Setup30 is "Y".
            mUsrR.certSave = WSREC.Setup30 == "Y" && WSREC.Setup32 == "1";

            // 지원하지 않는 경우는 수기로그인 사용.
            if (WSREC.Setup30 == "Y")
            {
                // Val reads the leading number, so "2" gives 2 and "" gives 0. Values outside 1 to
                // 3 fall back to 1, and a value beyond int range throws from the checked cast.
                mUsrR.certIndex = checked((int)Math.Round(Conversion.Val(WSREC.Setup32)));
                if (mUsrR.certIndex < 1 | mUsrR.certIndex > 3)
                {
                    mUsrR.certIndex = 1;
                }
            }
        }
    }
}
