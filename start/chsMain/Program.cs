// The program's start: services and Dapper maps, the database connection and setup records,
// sign-in, then the main window.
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
                Application.Run(new MainForm(usrR));
            }
            finally
            {
                modCommon.LoginLogInsert_Out(logAuto, usrR, ProgramName);
                programLoadProcedure.programLogInsert("로그아웃", ProgramName, "", usrR);
            }
            return 0;
        }
    }
}
