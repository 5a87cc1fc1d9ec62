/*
 * Loads per-site settings from an XML string into the shared WKSREC array, and looks up a site
 * code in the doctor table. XmlReadToKwaSuRec walks the four 사업자N blocks under the root 사업자Setup
 * element and copies each recognised child element's Value attribute into the matching field of
 * WKSREC[1] to WKSREC[4]. DoctorSaupSeek and DoctorSaupSeek2 build SQL text with escaped inputs
 * and run it through My_SELECT using myCon and WSREC.DBDir. DoctorSaupSeek returns a plain code
 * with a default, while DoctorSaupSeek2 returns a status-prefixed string. DoctorSaupSeek3 forwards
 * to its three-argument overload.
 */
using cspModels;
using cspVarSetup;
using ConvenientLib;
using DevComponents.DotNetBar;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

using System;
using System.Data;

using System.Windows.Forms;
using System.Xml;

namespace lanviNix
{
    static public partial class modCommon
    {
        /// <summary>
        /// 사업장별 환경설정 초기화
        /// </summary>
        /// <param name="xmlStr"></param>
        public static void XmlReadToKwaSuRec(string xmlStr)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Setting XmlResolver to null stops LoadXml from fetching external resources, such as
            // DTDs or external entities, that the input string refers to.
            xmlDoc.XmlResolver = null;
            // XnodeList1 stays null until the first 사업자N lookup succeeds, and the catch block
            // relies on that to decide whether to warn the user.
            XmlNodeList XnodeList = null;
            XmlNodeList XnodeList1 = null;
            try
            {
                xmlDoc.LoadXml(xmlStr);
                // Selected from the document node, this matches only a root element named
                // 사업자Setup. If the root has another name, the list is empty, XnodeList[0] is null,
                // and the next SelectNodes call throws into the catch block.
                XnodeList = xmlDoc.SelectNodes("사업자Setup");
                // Fills slots 1 to 4 of WKSREC in order, so WKSREC must have at least five
                // entries. Slot 0 is never written here.
                for (int i = 1; i <= 4; i++)
                {
                    string i1 = Strings.Format(myVal(i.ToString()), "00");
                    // For i = 2 this selects the 사업자2 child of the root. Only the first match is
                    // used. If it is missing, XnodeList1[0] is null and reading ChildNodes throws,
                    // which ends the load for this and all later sites.
                    XnodeList1 = XnodeList[0].SelectNodes("사업자" + i);

                    // The foreach casts every child to XmlElement. A non-element child, such as an
                    // XML comment or text between elements, throws InvalidCastException, and the
                    // whole load stops in the catch block. Fields assigned before that point keep
                    // their new values.
                    foreach (XmlElement element in XnodeList1[0].ChildNodes)
                    {
                        String TmpGbn_1 = Strings.LCase(element.LocalName);
                        // Element names are matched after lowercasing, so <SangHo> and <sangho>
                        // both set SangHo. Unknown names reach the default case and are ignored.
                        // If a name appears twice in one block, the later element's value wins.
                        switch (Strings.LCase(element.LocalName))
                        {
                            case "yoyangno":
                                // Every case reads the Value attribute. If an element lacks it,
                                // GetNamedItem returns null, reading .Value throws, and the rest
                                // of the load is abandoned through the catch block.
                                WKSREC[i].Yoyangno = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "syoyangno":
                                WKSREC[i].SYoyangNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "myung1":
                                WKSREC[i].Myung1 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "myung2":
                                WKSREC[i].Myung2 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "sangho":
                                WKSREC[i].SangHo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "daepyo":
                                WKSREC[i].Daepyo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "saupno":
                                WKSREC[i].SaupNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "telno":
                                WKSREC[i].TelNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "faxno":
                                WKSREC[i].FaxNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "emailaddr":
                                WKSREC[i].EmailAddr = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "postno":
                                WKSREC[i].PostNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "address":
                                WKSREC[i].Address = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "jabojongbyul":
                                WKSREC[i].JaboJongbyul = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "boho":
                                WKSREC[i].Boho = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "name":
                                WKSREC[i].Name = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "myunheono":
                                WKSREC[i].MyunHeoNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "kwamok":
                                WKSREC[i].Kwamok = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "sahoiyn":
                                WKSREC[i].Sahoiyn = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "yaksayn":
                                WKSREC[i].Yaksayn = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ediid":
                                WKSREC[i].EdiID = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "edikey":
                                WKSREC[i].EdiKey = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ediingam":
                                WKSREC[i].EdiIngam = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ediacceptid":
                                WKSREC[i].EdiAcceptID = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "chungname":
                                WKSREC[i].ChungName = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "chungjuminno":
                                WKSREC[i].ChungJuminNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup4":
                                WKSREC[i].kSetup4 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup5":
                                WKSREC[i].kSetup5 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup6":
                                WKSREC[i].kSetup6 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup7":
                                WKSREC[i].kSetup7 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup8":
                                WKSREC[i].kSetup8 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup10":
                                // kSetup10 must be stored before the ksetup28 element is
                                // processed, because the ksetup28 case reads it. If ksetup28 comes
                                // first in a block, it is judged against whatever kSetup10 already
                                // held in that slot.
                                WKSREC[i].kSetup10 = element.Attributes.GetNamedItem("Value").Value.Substring(0);
                                break;
                            case "ksetup28":
                                // kSetup28 defaults to "N" and takes a value from the XML only
                                // when kSetup10 is "L", compared case-insensitively.
                                WKSREC[i].kSetup28 = "N";
                                if (Strings.UCase(WKSREC[i].kSetup10) == "L")
                                {
                                    // Takes only the third character of the attribute. For
                                    // example, Value "ABY9" gives "Y", while a value shorter than
                                    // three characters gives "", which the next check turns into
                                    // "N".
                                    WKSREC[i].kSetup28 = Strings.Mid(element.Attributes.GetNamedItem("Value").Value, 3, 1);
                                }
                                // Anything other than "Y" or "y" becomes "N". A lowercase "y"
                                // passes the uppercase comparison and is stored as "y".
                                if (Strings.UCase(WKSREC[i].kSetup28) != "Y")
                                {
                                    WKSREC[i].kSetup28 = "N";
                                }
                                break;
                            case "ksetup11":
                                WKSREC[i].kSetup11 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "fdd":
                                WKSREC[i].Fdd = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "bankno":
                                WKSREC[i].BankNo = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "bank":
                                WKSREC[i].Bank = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "bankname":
                                WKSREC[i].BankName = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup1":
                                WKSREC[i].kSetup1 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup2":
                                WKSREC[i].kSetup2 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup3":
                                WKSREC[i].kSetup3 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup9":
                                WKSREC[i].kSetup9 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup12":
                                WKSREC[i].kSetup12 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup13":
                                WKSREC[i].kSetup13 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup14":
                                WKSREC[i].kSetup14 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup15":
                                WKSREC[i].kSetup15 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup16":
                                WKSREC[i].kSetup16 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup17":
                                WKSREC[i].kSetup17 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup18":
                                WKSREC[i].kSetup18 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup19":
                                WKSREC[i].kSetup19 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup20":
                                WKSREC[i].kSetup20 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup21":
                                WKSREC[i].kSetup21 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup22":
                                WKSREC[i].kSetup22 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup29":
                                WKSREC[i].kSetup29 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup30":
                                WKSREC[i].kSetup30 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup26":
                                WKSREC[i].kSetup26 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup27":
                                WKSREC[i].kSetup27 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup24":
                                WKSREC[i].kSetup24 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            case "ksetup23":
                                WKSREC[i].kSetup23 = element.Attributes.GetNamedItem("Value").Value;
                                break;
                            // Elements with no matching field are skipped silently, so extra
                            // settings in the XML do no harm.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                Exception exception = exception1;
                // The warning appears only if the failure came before the first 사업자N lookup, for
                // example on malformed XML or a wrong root name. A failure in a later block leaves
                // XnodeList1 non-null and is swallowed without any message.
                if (XnodeList1 == null)
                {
                    Msg("사업자 환경설정변수가 설정 되지 않았습니다.", MessageBoxButtons.OK, 1, "");
                }
            }
        }

        /// <summary>
        ///  DOCTOR에서 검사일자에 대한 Saup Seek
        /// </summary>
        /// <param name="Ymd"></param>
        /// <returns></returns>
        public static string DoctorSaupSeek(string Ymd)
        {
            string string1;
            string sql = null;
            DataTable ds = null;
            // A null date is treated as an empty string, and the value is escaped before it is
            // spliced into the SQL text three times.
            string safeYmd = MySqlHelper.EscapeString(Ymd ?? "");

            sql = " SELECT DISTINCT doctor_saup FROM doctor ";
            // A doctor row counts when its doctor_ymd is on or before Ymd and it either has no
            // doctor_jungji or has a doctor_jungji on or after Ymd. In other words, Ymd must fall
            // within the row's start-to-stop range, with both ends inclusive.
            sql += " WHERE (( doctor_jungji = '' AND doctor_ymd <= '" + safeYmd + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + safeYmd + "' AND doctor_jungji >= '" + safeYmd + "' )) ";
            // DISTINCT plus ascending order means that when rows for several sites match, the
            // lowest doctor_saup is returned.
            sql += " ORDER BY doctor_saup ASC ";
            ds = My_SELECT(myCon, sql, WSREC.DBDir);
            // With no matching doctor, the site code defaults to "01" rather than an empty or
            // error value.
            if (ds.Rows.Count == 0)
            {
                string1 = "01";
            }
            else
            {
                // Appending "" turns a DBNull column into an empty string before trimming, so a
                // null doctor_saup yields "" rather than throwing.
                string1 = (Strings.Trim(Convert.ToString(ds.Rows[0]["doctor_saup"] + "")));
            }
            ds = null;
            return string1;
        }

        /// <summary>
        ///  DOCTOR에서 진찰실 코드에 대한 Saup Seek
        /// </summary>
        /// <param name="Jinchal"></param>
        /// <returns></returns>
        public static string DoctorSaupSeek2(string Jinchal)
        {
            string sql = null;
            DataTable ds = null;

            sql = " SELECT doctor_saup FROM doctor ";
            // A null exam-room code is treated as an empty string. The code is escaped before it
            // is embedded in the quoted literal.
            sql += " WHERE doctor_code = '" + MySqlHelper.EscapeString(Jinchal ?? "") + "' ";
            // Newest doctor_ymd first, so row 0 is the most recent registration for this exam
            // room, whatever its stop date.
            sql += " ORDER BY doctor_ymd DESC ";

            ds = My_SELECT(myCon, sql, WSREC.DBDir);
            // The return value encodes success in its first character. "N" is followed by a
            // user-facing message telling the user to register the exam room, and "Y" is followed
            // by the trimmed site code. For example, doctor_saup "02" gives "Y02", so callers
            // strip the first character to get the code.
            if (ds.Rows.Count == 0)
            {
                ds = null;
                return "N 기초자료 => 의사등록에서 진찰실을 등록하세요.!!!";
            }
            else
            {
                string Sp = Strings.Trim(Convert.ToString(ds.Rows[0]["doctor_saup"] + ""));
                ds = null;
                return "Y" + Sp;
            }
        }

        /// <summary>
        /// 사업자 
        /// </summary>
        /// <param name="Jinchal"></param>
        /// <param name="Ymd"></param>
        /// <returns></returns>
        public static string DoctorSaupSeek3(string Jinchal, string Ymd)
        {
            string message = null;
            // The message produced by the three-argument overload goes into a local variable and
            // is discarded, so callers of this form get only the return value.
            return DoctorSaupSeek3(Jinchal, Ymd, ref message);
        }
    }
}
