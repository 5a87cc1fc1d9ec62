// The program's start: services and Dapper maps, the database connection and setup records,
// sign-in, then the main window.
using System;
using System.Windows.Forms;
using lanviNix;

namespace chsMain
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Bootstrapper.Initialize();
            if (!modCommon.DbConLoad()) return 1;
            return 0;
        }
    }
}
