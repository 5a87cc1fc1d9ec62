/*
 * Builds a query string from a patient's chart details and a user identifier, then opens the
 * resulting web address through the shell. The constructor, or Create, fixes the user identifier
 * once. Qpis calls GetQpisParameter, which looks up the age, doctor and department through helpers
 * and packs them with the configured office code into a URIParameterCollection. Qpis then stores
 * the base address on the shared BaseListR setting and starts the address. A failure to start is
 * shown to the user rather than thrown.
 */
using cspVarSetup;
using ConvenientLib;
using ConvenientLib.URIs;
using System.Windows.Forms;
using static lanviNix.modCommon;
using static cspVarSetup.clsVarSetup;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class MediTongNavi
    {
        /// <summary>
        /// Identifier sent as EmpNumber in every query string; it is chosen once in the
        /// constructor.
        /// </summary>
        private readonly string _id;
        private string GetLoginParameter(int index)
        {
            var parameters = new URIParameterCollection();
            parameters.Add("EmpNumber", this._id);
            parameters.Add("Rtype", index.ToString());
            return parameters.GetParameterString();
        }

        private string GetQpisParameter(string Chart, string Suname,
            string Ymd, string birthDay, string Sex, 
            string Jinchal, string Ibymd, string skName)
        {
            var suname = cSunameSeek(Chart, Suname);
            var age = AgeCalculate2(Ymd, birthDay);
            string phy = "";
            // doctorKwamokSeek fills phy through the ref argument and returns a code, which
            // KwamokNameSeek then turns into the text sent as Trt.
            var kwamokCode = doctorKwamokSeek(Jinchal, Ymd, ref phy);
            var trt = KwamokNameSeek(myCon, ref kwamokCode);

            var parameters = new URIParameterCollection();
            parameters.Add("officeCode", BaseListR.MediTong.QpisOfficeCode);
            parameters.Add("EmpNumber", this._id);
            parameters.Add("Rtype", "1");
            parameters.Add("rno", Chart);
            parameters.Add("pnm", Suname);
            parameters.Add("pgd", Sex);
            parameters.Add("pad", age.ToString());
            parameters.Add("Trt", trt);
            parameters.Add("phy", phy);
            parameters.Add("dia", skName);
            parameters.Add("pdt", (sFormat(Ibymd, "0000-00-00")).ToString());

            return parameters.GetParameterString();
        }

        public MediTongNavi(userRecord mUsrR)
        {
            // Falls back to the general ID when MeditongId is empty; VB string comparison treats
            // null as empty, so a null MeditongId also takes the fallback.
            this._id = (Operators.CompareString(mUsrR.MeditongId, "", false) == 0) ? mUsrR.ID : mUsrR.MeditongId;
        }
        
        public static MediTongNavi Create(userRecord mUsrR)
        {
            return new MediTongNavi(mUsrR);
        }

        public void Qpis(string Chart, string Suname, 
            string Ymd, string birthDay, string Sex, 
            string Jinchal, string Ibymd, string skName)
        {
            var parameter = GetQpisParameter(Chart, Suname, Ymd, birthDay, Sex, Jinchal, Ibymd, skName);
            // This is written to the shared setting on every call, so any other reader of QpisUri
            // sees this value afterwards.
            BaseListR.MediTong.QpisUri = "https://www.meditong.com/renewal/share/click_qpis_ps2.asp";
            string loginUri = string.Format("{0}?{1}", BaseListR.MediTong.QpisUri, parameter);
            try
            {
                System.Diagnostics.Process.Start(loginUri);
            }
            catch (System.Exception ex)
            {
                // A start failure is only reported in a message box, and the caller gets no
                // exception or return value indicating it.
                string msg = ex.Message;
                modCommon.Msg(msg, MessageBoxButtons.OK, 1);
            }
        }
    }
}
