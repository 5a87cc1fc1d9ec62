// The program's setup reader (pelnodexSetupRead.dll, and cspSetupRead.dll built from the same file):
// opens the MariaDB connection from the client settings in the program's folder and loads the setup
// records from the setup table (su_kwamok '00': su_no 'XML' for WSREC, 'SAUPXML' for WKSREC), and
// beside WSREC the baselist settings (modCommon.BaseListR).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lanviNix;
using MySql.Data.MySqlClient;
using static cspVarSetup.clsVarSetup;

namespace pelnodexSetupRead
{
    public class clsSetupRead
    {
        /// <summary>The hospital database that holds the setup table (WSREC.DBDir once it is read).</summary>
        public const string SetupDatabase = "cs2002";

        static string ReadSetupRow(MySqlConnection tCon, string suNo)
        {
            using (var cmd = new MySqlCommand("SELECT su_value FROM setup WHERE su_kwamok = '00' AND su_no = @no", tCon))
            {
                cmd.Parameters.AddWithValue("@no", suNo);
                return Convert.ToString(cmd.ExecuteScalar()) ?? "";
            }
        }

        /// <summary>
        /// Opens tCon on the server that SuClient.ini names ([0002] 02 and 106, as modCommon's
        /// reconnect reads them) with the program's DB_ID / DB_PWD settings; false when it cannot.
        /// </summary>
        public bool ConnectionOpen(ref MySqlConnection tCon, ref bool MsgShow)
        {
            try
            {
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = modCommon.clientSetupRead("0002", "02"),
                    Port = (uint)Microsoft.VisualBasic.Conversion.Val(modCommon.clientSetupRead("0002", "106")),
                    UserID = lanviNix.My.MySettings.Default.DB_ID,
                    Password = lanviNix.My.MySettings.Default.DB_PWD,
                    Database = SetupDatabase,
                    CharacterSet = "utf8mb4",
                    AllowUserVariables = true,
                    SslMode = MySqlSslMode.None,
                    PersistSecurityInfo = true
                };
                if (tCon != null && tCon.State != System.Data.ConnectionState.Closed) tCon.Close();
                tCon = new MySqlConnection(builder.ConnectionString);
                tCon.Open();
                return true;
            }
            catch (Exception ex)
            {
                if (MsgShow) MessageBox.Show("데이터베이스에 연결하지 못했습니다.\r\n" + ex.Message);
                return false;
            }
        }

        public object SetupRead(bool serverSetup, ref MySqlConnection tCon, ref string BasePath, bool msgShow)
        {
            string xmlStr = "";
            return SetupRead(serverSetup, ref tCon, ref BasePath, msgShow, ref xmlStr);
        }

        /// <summary>
        /// The baselist settings as BaseListData.SettingBase keeps them: a group's bl_gubun is the
        /// name of its field and each member's bl_code its own name (a top-level Group_Member
        /// names both); a bool is the row's existence, text and numbers come from bl_myung. The
        /// basic-exam items take the 기초검사 rows by their number (as KcData reads them), the
        /// eye-exam kinds the 검안실항목 rows (code to name). Members without a row keep their defaults.
        /// </summary>
        static BaseListRecord ReadBaseList(MySqlConnection tCon, string database)
        {
            var rows = new Dictionary<(string Gubun, string Code), string>();
            using (var cmd = new MySqlCommand($"SELECT bl_gubun, bl_code, bl_myung FROM `{database}`.baselist", tCon))
            using (var dr = cmd.ExecuteReader())
                while (dr.Read()) rows[(Convert.ToString(dr[0]), Convert.ToString(dr[1]))] = Convert.ToString(dr[2]);

            object record = new BaseListRecord();
            FillMembers(record, null, rows);
            var r = (BaseListRecord)record;
            for (int i = 0; i < r.기초검사항목.Length; i++)
                if (rows.TryGetValue(("기초검사", (i + 1).ToString()), out var name)) r.기초검사항목[i].Myung = name;
            r.검안실.항목 = rows.Where(x => x.Key.Gubun == "검안실항목").ToDictionary(x => x.Key.Code, x => x.Value);
            return r;
        }

        static void FillMembers(object target, string group, Dictionary<(string Gubun, string Code), string> rows)
        {
            foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType.IsValueType && !f.FieldType.IsPrimitive)
                {
                    object inner = f.GetValue(target);
                    FillMembers(inner, f.Name, rows);
                    f.SetValue(target, inner);
                    continue;
                }
                var key = group != null ? (group, f.Name) : (f.Name.Split('_')[0], f.Name.Substring(f.Name.IndexOf('_') + 1));
                if (group == null && !f.Name.Contains("_")) continue;
                if (f.FieldType == typeof(bool)) f.SetValue(target, rows.ContainsKey(key));
                else if (rows.TryGetValue(key, out var myung))
                    f.SetValue(target, f.FieldType == typeof(int) ? (int)Microsoft.VisualBasic.Conversion.Val(myung) : (object)myung);
            }
        }

        /// <summary>Reads the server setup XML into WSREC through modCommon.XmlReadToSurec and returns the record.</summary>
        public object SetupRead(bool serverSetup, ref MySqlConnection tCon, ref string BasePath, bool msgShow, ref string xmlStr)
        {
            xmlStr = ReadSetupRow(tCon, "XML");
            modCommon.WSREC = default(SuRec);
            modCommon.XmlReadToSurec(xmlStr);
            modCommon.BaseListR = ReadBaseList(tCon, string.IsNullOrEmpty(modCommon.WSREC.DBDir) ? SetupDatabase : modCommon.WSREC.DBDir);
            if (string.IsNullOrEmpty(BasePath)) BasePath = Application.StartupPath;
            return modCommon.WSREC;
        }

        public object saupsetupRead(ref MySqlConnection tCon, ref string BasePath, bool msgShow)
        {
            string xmlStr = "";
            return saupsetupRead(ref tCon, ref BasePath, msgShow, ref xmlStr);
        }

        /// <summary>Reads the department setup XML into the records 1 to 4 (slot 0 stays empty).</summary>
        public object saupsetupRead(ref MySqlConnection tCon, ref string BasePath, bool msgShow, ref string xmlStr)
        {
            xmlStr = ReadSetupRow(tCon, "SAUPXML");
            modCommon.WKSREC = new KwaSuRec[5];
            modCommon.XmlReadToKwaSuRec(xmlStr);
            return modCommon.WKSREC;
        }
    }
}
