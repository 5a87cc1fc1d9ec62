/*
 * Launches the PACS image viewer configured for this workstation and opens the given patient chart
 * in it. The single method first checks the chart number and the viewer setting. It then reads the
 * viewer login from the client INI file. Next it picks a command-line format from the
 * workstation's viewer-type code (Setup19) and passes the program and arguments to
 * modCommon.ProcStart. The same type code decides which credentials are required and whether the
 * viewer file must exist on disk. A failed check shows a message and returns without launching
 * anything.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using lanviNix;

namespace lanviNix
{
    public class clsPacs
    {
        /// <summary>
        /// Chart is required. Ymd, Sex and Suname are used only by viewer types whose argument
        /// format includes them (8/L, 9, B, I, J). UserID is used by type J and as the login
        /// replacement. An unrecognised type code goes through the checks and then matches no case,
        /// so nothing is launched.
        /// </summary>
        public static void ViewerCallFromChart(string Chart, string Ymd, string Sex, string Suname, string UserID)
        {

            if (Strings.Trim(Chart) == "")
            {
                modCommon.Msg("차트번호를 확인하세요.!!!");
                return;
            }

            // Setup190 holds the viewer program path, or the URL prefix for types A and M, and
            // nothing can be launched without it.
            if (Strings.Trim(modCommon.WSREC.Setup190) == "")
            {
                modCommon.Msg("환경설정(서버:144번)에 PACS Viewer 경로를 입력하세요.!!");
                return;
            }

            // 환경설정>클라이언트>기타 에 -> 아이디, 패스워드
            string id = modCommon.IniFile_Read(modCommon.BasePath + @"\suclient.ini", "0002", "111");
            string pw = modCommon.IniFile_Read(modCommon.BasePath + @"\suclient.ini", "0002", "112");

            string setup19 = Strings.UCase(Strings.Trim(modCommon.WSREC.Setup19));
            string program = Strings.Trim(modCommon.WSREC.Setup190);
            string parameters = "";

            // When the INI login equals the fixed placeholder token (compared case-insensitively),
            // the caller's UserID becomes the viewer login.
            if (Strings.UCase(id) == "//IXNENEXID//")
            {
                id = UserID;
            }

            // Credential rules by type: E and M need no login. Type 2 needs only an ID, and its
            // password is added to the arguments only when present. Every other type needs both ID
            // and password.
            if (setup19.Equals("E") == false && setup19.Equals("M") == false)
            {
                if (setup19.Equals("2"))
                {
                    if (Strings.Trim(id) == "")
                    {
                        modCommon.Msg("환경설정(클라이언트:111번)에 PACS Viewer 사용 아이디를 입력하세요.!!");
                        return;
                    }
                }
                else
                {
                    if (Strings.Trim(id) == "")
                    {
                        modCommon.Msg("환경설정(클라이언트:111번)에 PACS Viewer 사용 아이디를 입력하세요.!!");
                        return;
                    }
                    if (Strings.Trim(pw) == "")
                    {
                        modCommon.Msg("환경설정(클라이언트:112번)에 PACS Viewer 사용 패스워드를 입력하세요.!!");
                        return;
                    }
                }
            }

            // Types A and M skip the installed-file check because their setting gets a query
            // string appended rather than being run as a plain path. For the other types,
            // FileSystem.Dir returns an empty string when no file matches the path.
            if (setup19.Equals("A") == false && setup19.Equals("M") == false && Operators.CompareString(FileSystem.Dir(program, FileAttribute.Normal), "", false) == 0)
            {
                modCommon.Msg("PACS Viewer 프로그램이 설치 되지 않았습니다..!!");
                return;
            }

            // Each case builds the argument string in the layout its viewer type expects and then
            // launches the program with it.
            switch (Strings.UCase(Strings.Trim(modCommon.WSREC.Setup19)))
            {
                case "1":
                case "5":
                    // The -F value comes from the support-room PACS setting and falls back to MS
                    // when that is empty. For example, id "dr1", chart "1234" and no setting give
                    // " -Udr1 -FMS -K1234#".
                    parameters = " -U" + id + " -F" + (Operators.CompareString(modCommon.BaseListR.지원실.PACS구분, "", false) == 0 ? "MS" : modCommon.BaseListR.지원실.PACS구분) + " -K" + Chart + "#";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "6":
                    parameters = " -U" + id + " -FPPS -K" + Chart + "#";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "2":
                    // With id "dr1", chart "1234" and password "pw" this gives " /hp 1234 /u
                    // dr1@pw". Without a password the "@" part is left off.
                    if (Strings.Trim(pw) == "")
                    {
                        parameters = " /hp " + Chart + " /u " + id;
                    }
                    else
                    {
                        parameters = " /hp " + Chart + " /u " + id + "@" + pw;
                    }
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "3":
                    parameters = " /Open=1+3+" + id + "+" + pw + "+" + Chart + "+*+*+*+*+*+*+*+" + Chart + "+*+";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "4":
                    parameters = " " + id + " " + Chart + ", /OCS ";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "7":
                    parameters = " " + Chart;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "8":
                case "L":
                    // Same /Open layout as types 3 and H, but this one also fills in the patient
                    // name, sex and date fields.
                    parameters = " /Open=1+3+" + id + "+" + pw + "+" + Chart + "+" + Suname + "+" + Sex + "+++*+" + Ymd + "++" + Chart + "+*+";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "9":
                    parameters = " " + Strings.Trim(id) + " " + Strings.Trim(pw) + " RAYPAX " + Chart + " " + Ymd;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "A":
                    // The query string is appended to the program setting itself, and ProcStart
                    // gets empty arguments. So Setup190 must end at a point where a query string
                    // can follow.
                    parameters = "?TYPE=L&LID=" + id + "&LPW=" + pw + "&PID=" + Chart;
                    modCommon.ProcStart(program + parameters, "");
                    break;
                case "B":
                    parameters = " -PUSER_ID:" + id + " -PATIENT_ID:" + Chart + " -O_DATE:" + Ymd + " -ACC:";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "C":
                    parameters = " PID;" + Chart;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "D":
                    parameters = " - U" + id + " - K" + Chart;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "E":
                    parameters = " -K" + Chart + "##";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "F":
                    parameters = " -U" + id + " -K" + Chart;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "H":
                    parameters = " /Open=1+3+" + id + "+" + pw + "+" + Chart + "+++++*++++*+";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "G":
                    // 00 149
                    // CHECK IP
                    string setup149 = modCommon.ServerSetupRead("00", "149");
                    if (Strings.Split(setup149, ".").Length != 4)
                    {
                        modCommon.Msg("ServerSetup149번 아이피 설정을 확인하세요.!!");
                        return;
                    }

                    parameters = " zetta://URL=http://" + setup149 + @"&LID=" + id + "&LPW=" + pw + "&LICD=" + modCommon.WSREC.Setup142 + "&PID=" + Chart + "&VTYPE=W";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "I":
                    parameters = $@"-USER_ID:{id} -PATIENT_ID:{Chart} -O_DATE:{Ymd}";
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "J":
                    // Unlike the similar type I, this uses the caller's UserID rather than the INI
                    // login.
                    parameters = " -USER_ID:" + UserID + " -PATIENT_ID:" + Chart + " -O_DATE:" + Ymd;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "K":
                    // 0.0.0.0 ID PW CLIENT(V or M) PID PatientID
                    parameters = "0.0.0.0 " + id + " " + pw + " V PID " + Chart;
                    if (Strings.Trim(parameters) == "") break;
                    modCommon.ProcStart(program, parameters);
                    break;
                case "M":
                    // 환자검색 -> 원격 전수와 연동하는 링크를 실행
                    string url = $"{modCommon.WSREC.Setup190}?patientId={Chart}";
                    try
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                    catch (Exception ex)
                    {
                        modCommon.Msg($"에러발생 : {ex.Message}");
                    }

                    break;
            }

        }
    }
}
