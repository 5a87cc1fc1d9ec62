/*
 * Sends a text message to other computers through the me table. Callers first gather recipients
 * with the Add methods, each passing the shared list by ref to clsCommon.ComputerListSeek with a
 * code and a key, and then call SendMessage. The list is never cleared here, so names gathered
 * earlier stay for later sends.
 */
using System.Collections.Generic;
using System;
using lanviNix.My;
using static Microsoft.VisualBasic.CompilerServices.Operators;

namespace lanviNix
{
    public class MeMessageManager
    {
        private readonly string ymd;
        private readonly string message;

        /// <summary>
        /// Not readonly, so it can be passed by ref directly, unlike the readonly field in
        /// AddOrderMessageManager.
        /// </summary>
        private List<string> computerNames = new List<string>();

        public MeMessageManager(string ymd,
                                string message)
        {
            this.ymd = ymd;
            this.message = message;
        }

        public void SendMessage()
        {
            //나한테는 보내지 않는다
            computerNames.RemoveAll(x => x.Equals(MyProject.Computer.Name, StringComparison.OrdinalIgnoreCase));

            // Returns without touching the database when no one but this machine was gathered.
            if (computerNames.Count == 0)
                return;

            var valuesList = new List<string>();
            var sql = @" 
REPLACE INTO me(
   me_ymd, me_songsin, me_susin, me_time, me_neyong, me_chk 
) VALUES ";
            // One value tuple per recipient, all joined into a single REPLACE, so two computers
            // give two rows sharing sender, date and text.
            foreach (var computer in computerNames)
            {
                valuesList.Add($@"(
'{modCommon.SqlStr(ymd ?? "")}', '{modCommon.SqlStr(MyProject.Computer.Name)}', '{modCommon.SqlStr(computer)}', DATE_FORMAT(NOW(6), '%H:%i:%s %f'), '{modCommon.SqlStr(message)}', '0' 
)");
            }

            sql += string.Join(", \r\n", valuesList);
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }


        public void AddComputerNamesOfWard(string bsCode)
        {
            // A null or empty bsCode adds nobody.
            if (CompareString(bsCode, "", false) != 0)
            {
                BsBaseData.GetStations(bsCode).ForEach(station =>
                {
                    clsCommon.ComputerListSeek(ref computerNames, "11", station);
                });
            }
        }

        public void AddComputerNamesOfJinchal(string jinchal)
        {
            if (CompareString(jinchal, "", false) != 0)
                clsCommon.ComputerListSeek(ref computerNames, "06", jinchal);
        }

        public void AddComputerNamesOfJiwon(string bCode)
        {
            if (CompareString(bCode, "", false) != 0)
                clsCommon.ComputerListSeek(ref computerNames, bCode, "");
        }

        public void AddAllComputers()
        {
            clsCommon.ComputerListSeek(ref computerNames, "-", "");
        }
    }
}
