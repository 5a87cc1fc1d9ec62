// The program's start: services and Dapper maps, the database connection and setup records,
// sign-in, the after-sales contract check, then the main window.
using System;
using System.Windows.Forms;
using lanviNix;

namespace chsMain
{
    public static class Program
    {
        public const string ProgramName = "chsMain";

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Bootstrapper.Initialize();
            if (!modCommon.DbConLoad()) return 1;
            // The computer name and address that the login and program logs record.
            modCommon.ComNameSeek();
            modCommon.COMIP = modCommon.ComputerIPSeek(modCommon.COMNAME);

            cspVarSetup.clsVarSetup.userRecord usrR;
            using (var signIn = new SignInForm())
            {
                if (signIn.ShowDialog() != DialogResult.OK) return 0;
                usrR = signIn.User;
            }

            int logAuto = modCommon.LoginLogInsert(usrR, ProgramName);
            programLoadProcedure.programLogInsert("로그인", ProgramName, "", usrR);
            try
            {
                // The vendor's after-sales contract check: no contract, or one that may not run,
                // ends the program here.
                bool run = AsContractCheck(out string asMessage);
                if (!string.IsNullOrEmpty(asMessage)) modCommon.Msg(asMessage);
                if (!run) return 1;
                Application.Run(new MainForm(usrR));
            }
            finally
            {
                modCommon.LoginLogInsert_Out(logAuto, usrR, ProgramName);
                programLoadProcedure.programLogInsert("로그아웃", ProgramName, "", usrR);
            }
            return 0;
        }

        /// <summary>
        /// The after-sales contract of the site's code (WKSREC of today's site, as
        /// VersionListRepository.CPMTestUpChk finds it): false when no contract is found or
        /// ValidAs gives CantRun; message is what the user is shown, if anything.
        /// </summary>
        public static bool AsContractCheck(out string message)
        {
            message = null;
            var sno = modCommon.DoctorSaupSeek(DateTime.Now.ToString("yyyyMMdd"));
            var yoyangno = modCommon.WKSREC[Convert.ToInt32(sno)].Yoyangno;
            var asModel = CpmAsRepository.GetAsModel(yoyangno);
            if (asModel == null)
            {
                message = $"요양기관({yoyangno})의 A/S 계약을 찾을 수 없습니다. 프로그램을 종료합니다.";
                return false;
            }
            return asModel.ValidAs(ref message) != CpmAsType.CantRun;
        }
    }
}
