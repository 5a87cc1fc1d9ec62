/*
 * Opens screens that live in separately loaded assemblies, mostly by getting a dynamic handle from
 * modCommon.DllReflection or modCommon.DllRef with an assembly file name and class name, then
 * calling one late-bound method on it. Because the calls go through dynamic, member names and
 * argument lists are checked only at run time. Some methods first check the user's Bu or Part
 * code, the chart or a setup flag, and show a message or return early. Many also pass shared
 * members of modCommon, such as myCon, WSREC, WKSREC, APPPATH and BasePath. The reconnect method
 * instead runs a dialog on a worker thread, blocks the caller until it closes, and can end the
 * process.
 */
using System;
using System.Threading.Tasks;
using cspRefInterface;
using static cspVarSetup.clsVarSetup;
using MySql.Data.MySqlClient;
using static cspCalculateStructure.clsCalculateStructure;
using System.Reflection;
using cspModels.Dtos;
namespace lanviNix
{
    /// <summary>
    /// Holds only static methods and no fields, so each call works from its arguments and
    /// modCommon's shared members.
    /// </summary>
    public class FormManager
    {

        /// <summary>
        /// Users whose Bu is "04" may open only the "MMSE-K" form. For example, Bu "04" with Gubun
        /// "MMSE-K" goes on, while Bu "04" with any other Gubun shows a message and opens nothing.
        /// Every other Bu passes straight through.
        /// </summary>
        public static void Show공통서식(Show공통서식Dto dto)
        {
            if(dto.MUsrR.Bu == "04" && dto.Gubun != "MMSE-K")
            {
                modCommon.Msg("해당 공통서식을 확인할 권한이 없습니다.", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            dynamic d = modCommon.DllReflection("cspCommonForm.dll", "clsCForm");
            
            // Owner is assigned to Public_main before CommonFormOpen runs, so the handle already
            // holds it when the form is opened.
            d.Public_main = dto.Owner;
            d.CommonFormOpen(dto.MUsrR, dto.Gubun, dto.Chart, dto.EmrSignAuto, dto.Ymd, dto.Weibgu);
        }
        /// <summary>
        /// Only Bu "06" may open batch signing. Any other value shows a message and returns before
        /// the library is loaded.
        /// </summary>
        public static void Show정신치료일괄서명(userRecord mUsrR, string emrDocSignAuto)
        {
            if(mUsrR.Bu !="06")
            {
                modCommon.Msg("진료실 유저만 서명이 가능합니다.!!",System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            dynamic psyHandle = modCommon.DllRef("cspPsyTheraphy.dll", "clsPsyTheraphy");
            psyHandle.ShowPsyBatchSign(mUsrR, emrDocSignAuto);

        }
        public static void ShowDialog열람요청(userRecord mUsrR, string chart)
        {
            dynamic emrManagementHandle = modCommon.DllRef("cspEMRManagement.dll", "clsEMRManagement");
            emrManagementHandle.ShowDialogRequest(mUsrR, chart, null);
        }
        /// <summary>
        /// Unlike most calls here, this one is statically typed through modCommon.Ref, so its
        /// signature is checked at compile time. pgName goes before hanbang, and a literal 0 comes
        /// last.
        /// </summary>
        public static void Show처방바코드출력(userRecord mUsrR, string chart, string weibgu, bool hanbang, string pgName = "")
        {
            modCommon.Ref.CspEMRWardRecord.MixPrint(mUsrR, chart, weibgu, pgName, hanbang,0);
        }
        public static void ShowJupsuWithPatient(userRecord mUsrR, string chart)
        {
            dynamic jupsuHandle = modCommon.DllRef("cspEMRJupsu.dll", "clsEMRJupsu");
            jupsuHandle.ShowJupsuWithPatient(mUsrR, chart);
        }
        /// <summary>
        /// Returns true only when the dialog ends in Connected. A Fail state exits the application
        /// and the process with code 0, so the caller never gets a return value. Any other state
        /// returns false.
        /// </summary>
        public static bool Show재연결시도(Func<bool> connFunc)
        {
            // Written inside the worker lambda and read only after done.Wait returns, so the
            // caller sees the value set once the dialog has closed.
            ReconnectState state = default(ReconnectState);
            var done = new System.Threading.ManualResetEventSlim(false);

            // The form is created, shown modally and disposed on a thread-pool thread. The calling
            // thread stays blocked on done.Wait until that work ends.
            var task = Task.Run(() =>
            {
                try
                {
                    using (var frm = new Common.Users.frmReConnect())
                    {
                        // The controller is held only in a local. It receives the form and
                        // connFunc, and its State is read once ShowDialog returns.
                        var _ = new ReconnectController(frm, connFunc);
                        frm.ShowDialog();
                        state = _.State;
                    }
                }
                finally
                {
                    // Set is outside the using block, so the waiting caller wakes only after the form
                    // has been disposed. It runs even if the dialog throws.
                    done.Set();
                }
            });
            done.Wait();
            // An exception from the dialog thread is raised here on the calling thread.
            task.GetAwaiter().GetResult();

            // If the dialog throws, the exception is raised above, so this check is reached only
            // after a normal close.
            if (state == ReconnectState.Fail)
            {
                System.Windows.Forms.Application.Exit();
                Environment.Exit(0);
            }
            return state == ReconnectState.Connected;
        }
        /// <summary>
        /// Delegates with isChungGu false, which sends the mode string "1" below.
        /// </summary>
        public static void Show처방코드변환(userRecord mUsrR, bool hanbang, string weibgu)
        {
            Show처방코드변환(mUsrR, hanbang, weibgu, false);
        }
        public static void Show처방코드변환(userRecord mUsrR, bool hanbang, string weibgu, bool isChungGu)
        {
            dynamic wonmuHandle = modCommon.DllReflection("cspWonmu.dll", "clsWonmu");
            // isChungGu true sends "2", and false sends "1".
            wonmuHandle.codeConvLoad(mUsrR, isChungGu ? "2" : "1", weibgu, hanbang);


        }
        /// <summary>
        /// Shared by the three result wrappers below, which differ only in the Gubun they pass:
        /// "03", "05" or "09". A null or empty jr.Chart shows a message and loads nothing.
        /// </summary>
        private static void GyulKwa(userRecord mUsrR, jrRecord jr, wjtRecord wj, bool hanbang, string ymd, string JINSU, string Gubun, object opublic_Main)
        {
            if (String.IsNullOrEmpty(jr.Chart))
            {
                modCommon.Msg("환자를 선택해주세요.", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.JiwonResult(mUsrR, hanbang, Gubun, ymd, JINSU, jr, wj, opublic_Main);
        }
        public static void Show채혈업무(userRecord mUsrR)
        {
            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.LabReceiptShow(mUsrR);
        }
        public static void Show검사결과(userRecord mUsrR, jrRecord jr, wjtRecord wj, bool hanbang, string ymd, string JINSU, object opublic_Main)
        {
            GyulKwa(mUsrR, jr, wj, hanbang, ymd, JINSU, "03", opublic_Main);
        }
        public static void Show방사선결과(userRecord mUsrR, jrRecord jr, wjtRecord wj, bool hanbang, string ymd, string JINSU, object opublic_Main)
        {
            GyulKwa(mUsrR, jr, wj, hanbang, ymd, JINSU, "05", opublic_Main);
        }
        public static void Show판독결과(userRecord mUsrR, jrRecord jr, wjtRecord wj, bool hanbang, string ymd, string JINSU, object opublic_Main)
        {
            GyulKwa(mUsrR, jr, wj, hanbang, ymd, JINSU, "09", opublic_Main);
        }
        public static void Show지원실별집계(userRecord mUsrR, bool hanbang)
        {
            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.JiwonGae(mUsrR, hanbang);
        }
        public static void Show지원실결과리스트(userRecord mUsrR, bool hanbang, string weibgu)
        {
            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.JiwonResultList(mUsrR, hanbang, weibgu);
        }
        /// <summary>
        /// Upload and download use the same class and the same arguments. Only the method called
        /// differs.
        /// </summary>
        public static void Show위탁검사전송(userRecord mUsrR)
        {
            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.OutLabUpLoad(modCommon.WSREC, modCommon.myCon, mUsrR, modCommon.APPPATH);
        }
        public static void Show위탁검사결과조회(userRecord mUsrR)
        {
            dynamic jiwonHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            jiwonHandle.OutLabDownLoad(modCommon.WSREC, modCommon.myCon, mUsrR, modCommon.APPPATH);
        }
        public static void Show병실현황(userRecord mUsrR)
        {
            dynamic wonmuHandle = modCommon.DllReflection("cspWonmu.dll", "clsWonmu");
            wonmuHandle.Byungsil(modCommon.myCon, modCommon.WSREC, mUsrR, modCommon.BasePath);
        }
        /// <summary>
        /// Runs only when WSREC.Setup153 is "Y" in any letter case. A null Setup153 makes the ?.
        /// expression null, which fails the comparison, so nothing opens and no message is shown.
        /// </summary>
        public static void Show지시오더리스트(userRecord mUsrR, string pgName)
        {
            if (modCommon.WSREC.Setup153?.ToUpper() == "Y")
            {
                dynamic wsHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
                wsHandle.InstrOrderList(modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, mUsrR, modCommon.APPPATH, pgName);
            }
        }
        public static void Show오더일자별리스트(userRecord mUsrR, bool hanbang, string pgName, string pJinchal)
        {
            dynamic orderHandle = modCommon.DllReflection("cspDaysOrder.dll", "clsDaysOrder");
            orderHandle.orderDayList(modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, pJinchal, mUsrR, modCommon.APPPATH, hanbang, pgName);
        }
        public static void Show오더월별리스트(userRecord mUsrR, bool hanbang, string pgName, string saup, string pJinchal)
        {
            dynamic orderHandle = modCommon.DllReflection("cspDaysOrder.dll", "clsDaysOrder");
            orderHandle.orderMonthList(saup, pJinchal, mUsrR, hanbang, pgName);
        }
        public static void Show일자별환자기록(userRecord mUsrR, bool hanbang)
        {
            dynamic wardHandle = modCommon.DllReflection("cspDaysOrder.dll", "clsDaysOrder");
            wardHandle.daysWardRecord(modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, "", mUsrR, "", hanbang);
        }
        public static void Show외출외박리스트(userRecord mUsrR)
        {
            dynamic exchangeHandle = modCommon.DllReflection("cspExchange.dll", "ClsExchange");
            exchangeHandle.stayOverList(modCommon.WSREC, modCommon.WKSREC, modCommon.myCon, false, mUsrR, "");
        }
        public static void Show물리치료스케줄현황(userRecord mUsrR, string pgName)
        {
            dynamic wsHandle = modCommon.DllReflection("cspEMRJiwon.dll", "clsEMRJiwon");
            wsHandle.PtScheduleList(modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, mUsrR, modCommon.APPPATH, pgName);
        }
        /// <summary>
        /// Obtained through DllRef rather than DllReflection. The first three arguments and the
        /// last one are passed as null.
        /// </summary>
        public static void Show예약현황조회(userRecord mUsrR, string ymd, string jinchal)
        {
            dynamic wsHandle = modCommon.DllRef("cspWonmu.dll", "clsWonmu");
            wsHandle.YkSearch(null, null, null, mUsrR, ymd, jinchal, null);
        }
        public static void Show환자체크리스트(userRecord mUsrR, bool hanbang, string emrSignAuto)
        {
            dynamic wsHandle = modCommon.DllReflection("cspEMRNewViewer.dll", "clspi");
            wsHandle.PatientInfoListLoad(mUsrR, hanbang, emrSignAuto);
        }
        /// <summary>
        /// Returns false without opening anything when Chart is null, empty or whitespace.
        /// Otherwise it looks up the patient name for the chart with modCommon.wjJuminSeek, opens
        /// the insert screen and returns true, whatever that screen does.
        /// </summary>
        public static bool Show예약등록(Show예약등록Dto dto)
        {
            string patientName;
            if (String.IsNullOrWhiteSpace(dto.Chart))
            {
                return false;
            }
            dynamic wsHandle = modCommon.DllReflection("cspWonmu.dll", "clsWonmu");
            patientName = modCommon.wjJuminSeek(dto.Chart, "");
            wsHandle.YeyakInsert(modCommon.WSREC, modCommon.WKSREC, modCommon.myCon, dto.Chart, dto.Yuhyung, dto.Ymd, dto.Suname, patientName, dto.Jinchal, "", "", dto.MUsrR, dto.Weibgu,"",modCommon.BasePath);
            return true;
        }
        /// <summary>
        /// System.Reflection.Missing.Value fills one positional slot, and CalYmd is passed by name.
        /// With a dynamic receiver, that name is matched against the callee's parameter at run
        /// time, so a different parameter name there makes the call fail when it runs.
        /// </summary>
        public static void Show입퇴원간호기록지(userRecord mUsrR, int emrSign, string emrSignAuto, string Chart = "", string CalYmd = "")
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.NsApp(modCommon.WSREC, modCommon.myCon, mUsrR, "",System.Reflection.Missing.Value, emrSign, emrSignAuto,"",Chart, CalYmd: CalYmd);
        }

        /// <summary>
        /// Same call pattern as the method above, with Missing.Value positional and CalYmd named,
        /// but without a chart argument.
        /// </summary>
        public static void Show간호력정신과(userRecord mUsrR, int emrSign, string emrSignAuto, string CalYmd = "")
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.NsNHApp(modCommon.WSREC, modCommon.myCon, mUsrR, "", System.Reflection.Missing.Value, emrSign, emrSignAuto,"", CalYmd: CalYmd);
        }
        public static void ShowWorkList(userRecord mUsrR, string saup, string ymd, string jinchal, Boolean hanbang, int emrSign, string emrSignAuto,string CalYmd = "")
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.WorkList(modCommon.WSREC, modCommon.myCon,ymd, saup, jinchal, mUsrR, modCommon.APPPATH, hanbang, emrSign, emrSignAuto,"", CalYmd: CalYmd);
        }
        /// <summary>
        /// Missing.Value again fills a positional slot here, followed by an empty string, the chart
        /// and the named CalYmd.
        /// </summary>
        public static void ShowKardex(userRecord mUsrR, string saup, int emrSign, string emrSignAuto, string Chart = "", string CalYmd = "")
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.EMRKardex(modCommon.WSREC, modCommon.myCon, saup, mUsrR, modCommon.APPPATH,System.Reflection.Missing.Value, emrSign, emrSignAuto,"",Chart, CalYmd: CalYmd);
        }
        public static void Show환자기본점검표(userRecord mUsrR, string chart, int emrSign, string emrSignAuto)
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.NsDRGShow(chart, mUsrR, emrSign, emrSignAuto, "");
        }
        /// <summary>
        /// Returns true when the search gives a non-blank result, whether or not callBack is
        /// supplied, and false when it is blank.
        /// </summary>
        public static bool Show입퇴원조회(bool searchTewon, Action<(string chart, string iBs, string iBymd)> callBack)
        {
            dynamic seekHandle = modCommon.DllReflection("cspSeek.dll", "clsSeek");

            string result = "";
            // searchTewon true sends "2" and false sends "1". result is filled through the ref
            // argument.
            seekHandle.IbSearch(modCommon.WSREC, modCommon.WKSREC, null, searchTewon == true ? "2" : "1", "통합", ref result);
            if (!String.IsNullOrWhiteSpace(result))
            {
                // The result is read as fixed-width fields with VB's 1-based Left and Mid:
                // characters 1 to 8 are chart, 9 and 10 are iBs, and 11 to 18 are iBymd. For
                // "AAAAAAAABBCCCCCCCC" that gives "AAAAAAAA", "BB" and "CCCCCCCC". A shorter
                // result yields shorter or empty fields rather than an exception.
                string chart = Microsoft.VisualBasic.Strings.Left(result, 8);
                string iBs = Microsoft.VisualBasic.Strings.Mid(result, 9, 2);
                string iBymd = Microsoft.VisualBasic.Strings.Mid(result, 11, 8);
                if (callBack != null)
                {
                    callBack((chart, iBs, iBymd));
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Opens the registration screen with an empty chart and an empty date.
        /// </summary>
        public static void Show입퇴원등록(userRecord mUsrR)
        {
            Show입퇴원등록(mUsrR, "", "");
        }
        public static void Show입퇴원등록(userRecord mUsrR ,string chart, string ibymd)
        {
            dynamic wonmuHandle = modCommon.DllReflection("cspWonmu.dll", "clsWonmu");
            wonmuHandle.ItLoad(modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, chart, mUsrR, ibymd, "");
        }
        public static void Show환자별그룹(userRecord mUsrR)
        {
            dynamic wonmuHandle = modCommon.DllReflection("cspWonmu.dll", "clsWonmu");
            wonmuHandle.PatientGroup(mUsrR);
        }
        /// <summary>
        /// Passes BasePath rather than APPPATH, with null as the last argument.
        /// </summary>
        public static void Show처치코드등록(userRecord mUsrR, int emrSign, string emrSignAuto)
        {
            dynamic emrHandle = modCommon.DllReflection("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.NtpCode(modCommon.WSREC, modCommon.myCon, mUsrR, modCommon.BasePath, emrSign, emrSignAuto, null);
        }
        public static void Show처방추가삭제메세지(userRecord mUsrR)
        {
            dynamic bojoHandle = modCommon.DllReflection("cspBojo.dll", "clsBojo");
            bojoHandle.OrderChangeInquiry(mUsrR);
        }
        public static void Show전동전실리스트(userRecord mUsrR)
        {
            dynamic bojoHandle = modCommon.DllRef("cspWonmu.dll", "clsWonmu");
            bojoHandle.BshHistory(mUsrR, false, 0);
        }
        /// <summary>
        /// Allowed when pJinchal is non-blank after trimming, or when the user's trimmed Part is
        /// "9". The non-short-circuit | evaluates both sides. For example, pJinchal "" with Part
        /// "9" passes, while pJinchal "" with Part "1" shows a message and returns.
        /// </summary>
        public static void ShowSinglePsyTherapy(userRecord mUsrR, string psyGubun, string weibgu, string ymd, string pJinchal,string emrSignAuto, string chart)
        {
            if (!(Microsoft.VisualBasic.Strings.Trim(pJinchal) != "" | Microsoft.VisualBasic.Strings.Trim(mUsrR.Part) == "9"))
            {
                modCommon.Msg("사용자가 진료실인 경우와 관리자만 확인할 수 있습니다.!!", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            dynamic psyHandle = modCommon.DllReflection("cspPsyTheraphy.dll", "clsPsyTheraphy");
            psyHandle.SingleTheraphyLoad(mUsrR, emrSignAuto, psyGubun, pJinchal, ymd, weibgu,chart);
        }
        /// <summary>
        /// AllConfClick receives a literal 0 and null ahead of the user record.
        /// </summary>
        public static void Show격리강박리스트(userRecord mUsrR)
        {
            dynamic psyHandle = modCommon.DllReflection("cspPsyTheraphy.dll", "clsPsyTheraphy");
            psyHandle.AllConfClick(0,null,mUsrR);
        }
        /// <summary>
        /// Passes true and only the user's ID, not the whole record.
        /// </summary>
        public static void Show쪽지(userRecord mUsrR)
        {
            dynamic bojoHandle = modCommon.DllReflection("cspBojo.dll", "clsBojo");
            bojoHandle.clickmessageShow(true, mUsrR.ID);
        }
        public static void Show진료대기자현황(userRecord mUsrR)
        {
            dynamic wonmuHandle = modCommon.DllRef("cspWonmu.dll", "clsWonmu");
            wonmuHandle.ShowJdWaitList(mUsrR);
        }
        /// <summary>
        /// Obtained through DllRef. It passes myCon and the seven string arguments on in the order
        /// they arrive.
        /// </summary>
        public static void Show유치도뇨관삽입관리(userRecord mUsrR, String Chart, String IbYmd, String Bs, String Saup, String Weibgu, String Yuhyung, String Jinchal)
        {
            dynamic emrHandle = modCommon.DllRef("cspEMRWardRecord.dll", "clsEMRWardRecode");
            emrHandle.CatheterMng(modCommon.myCon, mUsrR, Chart, IbYmd, Bs, Saup, Weibgu, Yuhyung, Jinchal);
        }
    }
}
