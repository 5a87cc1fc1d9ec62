/*
 * Wraps three late-bound HiraDur COM objects (client, prescription and result set) and uses them
 * for a patient check. Start writes the DUR client's ini files. If the registry path differs from
 * the program's dur folder, it re-registers the IHIRADUR install; otherwise it creates the COM
 * objects when none exist yet. HIRADURPaitentInfo then passes those objects, together with the
 * shared modCommon connection and setup records, to clsHiraDUREngine, which is loaded by
 * reflection from pelnodexHiraDUREngine.dll. Start, Create and HIRADURPaitentInfo act only when
 * UseDUR holds, and the site code saup indexes the shared WKSREC array for broker and admin
 * settings.
 */
namespace lanviNix
{
    using lanviNix.My;
    using cspVarSetup;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using MySql.Data.MySqlClient;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class CsDUR : IDisposable
    {
        /// <summary>
        /// The three object fields are null until Create runs or a caller supplies values, and
        /// Dispose sets them back to null.
        /// </summary>
        private object _Client;
        private object _Prescription;
        private object _ResultSet;

        /// <summary>
        /// True when Setup64, compared upper-cased, is anything other than Y, including empty; when
        /// it is false, Start and Create do nothing and HIRADURPaitentInfo returns false.
        /// </summary>
        private bool UseDUR
        {
            get
            {
                return (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup64), "Y", false) != 0);
            }
        }

        public CsDUR()
        {
        }

        public CsDUR(object client, object prescription, object resultSet)
        {
            this.Client = RuntimeHelpers.GetObjectValue(client);
            this.Prescription = RuntimeHelpers.GetObjectValue(prescription);
            this.ResultSet = RuntimeHelpers.GetObjectValue(resultSet);
        }

        public object Client
        {
            get
            {
                return this._Client;
            }
            set
            {
                this._Client = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object Prescription
        {
            get
            {
                return this._Prescription;
            }
            set
            {
                this._Prescription = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object ResultSet
        {
            get
            {
                return this._ResultSet;
            }
            set
            {
                this._ResultSet = RuntimeHelpers.GetObjectValue(value);
            }
        }

        /// <summary>
        /// saup is parsed as an integer index into WKSREC, so "03" reads element 3; a non-numeric
        /// value throws InvalidCastException and an out-of-range value throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetBrokerIp(string saup)
        {
            return modCommon.WKSREC[Conversions.ToInteger(saup)].kSetup26;
        }

        private string GetBrokerPort(string saup)
        {
            return modCommon.WKSREC[Conversions.ToInteger(saup)].kSetup27;
        }

        /// <summary>
        /// Turns a visit date and visit key into a site code by asking modCommon.JinchalCheck, and
        /// returns null when that check refuses the visit.
        /// </summary>
        private string GetSaup(string ymd, string jinchal)
        {
            string saup;
            string checkResult = modCommon.JinchalCheck(jinchal, ymd);
            // A leading N, in either case, means the check failed: the first two characters are
            // shown as a message and null is returned. Otherwise characters two and three form the
            // site code, so a result of Y05 gives 05.
            if (Operators.CompareString(Strings.UCase(Strings.Mid(checkResult, 1, 1)), "N", false) == 0)
            {
                modCommon.Msg(Strings.Mid(checkResult, 1, 2), MessageBoxButtons.OK, 1, "");
                saup = null;
            }
            else
            {
                saup = Strings.Mid(checkResult, 2, 2);
            }
            return saup;
        }

        /// <summary>
        /// Compares the dur\IHIRADUR folder under the startup path with the path stored in the
        /// registry, ignoring case; for example, startup C:\App gives C:\App\dur\IHIRADUR. When
        /// they differ, the client is re-registered and the method returns true; when they match,
        /// it returns false and changes nothing.
        /// </summary>
        private bool HIRADURRegistry()
        {
            bool registered;
            string startupPath = Application.StartupPath;
            string durPath = startupPath + @"\dur\IHIRADUR";
            string registeredPath = Conversions.ToString(MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Hira\IHIRADUR", "path", null));
            if (Operators.CompareString(Strings.UCase(durPath), Strings.UCase(registeredPath), false) != 0)
            {
                modCommon.ProcStart(durPath + @"\IHIRADUR.exe", "/register", ProcessWindowStyle.Normal);
                // The NMPCertX.dll in the previously registered folder is unregistered before the
                // copy under the startup folder is registered; both regsvr32 runs use /s.
                string[] unregisterArgs = new string[] { "/u /s ", registeredPath, @"\NMPCertX.dll" };
                modCommon.ProcStart("regsvr32.exe", string.Concat(unregisterArgs), ProcessWindowStyle.Normal);
                string[] registerArgs = new string[] { "/s ", durPath, @"\NMPCertX.dll" };
                modCommon.ProcStart("regsvr32.exe", string.Concat(registerArgs), ProcessWindowStyle.Normal);
                // A true result makes Start skip Create on this call.
                registered = true;
            }
            else
            {
                registered = false;
            }
            return registered;
        }

        /// <summary>
        /// Creates the three COM objects by ProgID when UseDUR holds. If one fails, a message is
        /// shown and no exception escapes; objects created before the failure stay assigned, so
        /// Client can be non-null while ResultSet is still old or null.
        /// </summary>
        public void Create()
        {
            if (this.UseDUR)
            {
                try
                {
                    this.Client = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.Client", ""));
                    this.Prescription = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.Prescription", ""));
                    this.ResultSet = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.ResultSet", ""));
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception = ex;
                    modCommon.Msg("DUR 객체 생성에 실패했습니다.!!" + "\r\n" + exception.Message, MessageBoxButtons.OK, 1, "");
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// Returns true only when both the broker IP and the port stored for this site are
        /// non-empty; otherwise it shows a message and returns false.
        /// </summary>
        public bool CheckBrokerSetting(string saup)
        {
            bool result = (Operators.CompareString(this.GetBrokerIp(saup), "", false) != 0) && (Operators.CompareString(this.GetBrokerPort(saup), "", false) != 0);
            if (!result)
            {
                modCommon.Msg("BROKER 아이피와 포트를 확인하세요.!!", MessageBoxButtons.OK, 1, "");
            }
            return result;
        }

        /// <summary>
        /// Only clears the three references. Afterwards HIRADURPaitentInfo returns false until
        /// Create or Start assigns a new client.
        /// </summary>
        public void Dispose()
        {
            this.Client = null;
            this.Prescription = null;
            this.ResultSet = null;
        }

        /// <summary>
        /// Runs the engine's patient check with this instance's COM objects and returns its result
        /// as a boolean. It returns false without calling the engine when UseDUR is false, when
        /// broker mode is on and the broker settings are blank, or when Client is null, so Start or
        /// Create must have run first.
        /// </summary>
        public bool HIRADURPaitentInfo(clsVarSetup.userRecord mUsrR, string saup, string ymd, string suname, string jumin, bool nonPassive = false)
        {
            bool result;
            if (this.UseDUR)
            {
                // Setup179 equal to 1 after trimming turns on broker mode, which needs a broker IP
                // and port for the site before the engine is called.
                if (Operators.CompareString(Strings.Trim(modCommon.WSREC.Setup179), "1", false) == 0)
                {
                    if (!this.CheckBrokerSetting(saup))
                    {
                        result = false;
                        return result;
                    }
                }
                if (this.Client == null)
                {
                    result = false;
                }
                else
                {
                    // The engine is resolved by name at each call and invoked late-bound, so a
                    // signature mismatch surfaces only at run time.
                    object engine = RuntimeHelpers.GetObjectValue(modCommon.DllReflection("pelnodexHiraDUREngine.dll", "clsHiraDUREngine"));
                    object[] arguments = new object[] { modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, this.Client, this.Prescription, this.ResultSet, saup, jumin, suname, ymd, mUsrR, modCommon.APPPATH, nonPassive };
                    // Every argument is offered for copy-back; after the call the binder leaves a
                    // flag set only for values that are to be written back, and each block below
                    // applies just those.
                    bool[] copyBack = new bool[] { true, true, true, true, true, true, true, true, true, true, true, true, true };
                    object returnValue = NewLateBinding.LateGet(engine, null, "HIRADURPaitentInfo", arguments, null, null, copyBack);
                    if (copyBack[0])
                    {
                        // Writing back into modCommon makes changes the engine made to the shared
                        // connection, setup record and site array visible to the rest of the
                        // program.
                        modCommon.myCon = (MySqlConnection) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[0])), typeof(MySqlConnection));
                    }
                    if (copyBack[1])
                    {
                        modCommon.WSREC = (clsVarSetup.SuRec) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[1])), typeof(clsVarSetup.SuRec));
                    }
                    if (copyBack[2])
                    {
                        modCommon.WKSREC = (clsVarSetup.KwaSuRec[]) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[2])), typeof(clsVarSetup.KwaSuRec[]));
                    }
                    if (copyBack[3])
                    {
                        this.Client = RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[3])));
                    }
                    if (copyBack[4])
                    {
                        this.Prescription = RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[4])));
                    }
                    if (copyBack[5])
                    {
                        this.ResultSet = RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[5])));
                    }
                    if (copyBack[6])
                    {
                        saup = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[6])), typeof(string));
                    }
                    if (copyBack[7])
                    {
                        jumin = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[7])), typeof(string));
                    }
                    if (copyBack[8])
                    {
                        suname = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[8])), typeof(string));
                    }
                    if (copyBack[9])
                    {
                        ymd = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[9])), typeof(string));
                    }
                    if (copyBack[10])
                    {
                        mUsrR = (clsVarSetup.userRecord) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[10])), typeof(clsVarSetup.userRecord));
                    }
                    if (copyBack[11])
                    {
                        modCommon.APPPATH = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[11])), typeof(string));
                    }
                    if (copyBack[12])
                    {
                        nonPassive = (bool) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[12])), typeof(bool));
                    }
                    // The late-bound result is converted with Visual Basic rules, so a null return
                    // becomes false.
                    result = Conversions.ToBoolean(returnValue);
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes the DUR client's IHIRADUR.ini and Sched.Ini. Broker keys are written only when
        /// Setup179 is "1" and saup is not blank, so older broker values stay otherwise.
        /// </summary>
        public void HIRADURCOMIniSave(string saup)
        {
            // A blank saup skips the WKSREC lookup, so no index conversion is attempted and no
            // exception can come from it.
            string brokerIp = String.IsNullOrWhiteSpace(saup) ? "" : this.GetBrokerIp(saup);
            string brokerPort = String.IsNullOrWhiteSpace(saup) ? "" : this.GetBrokerPort(saup);
            string iniPath = Application.StartupPath + @"\dur\IHiraDur\IHIRADUR.ini";
            // Writes 1 only when Setup178 is Y in either case; any other value, including empty,
            // writes 0.
            string standardResultWindow = (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup178), "Y", false) == 0) ? "1" : "0";
            if ((Operators.CompareString(Strings.Trim(modCommon.WSREC.Setup179), "1", false) == 0) && !String.IsNullOrWhiteSpace(saup))
            {
                modCommon.IniFile_Write(iniPath, "Broker", "Broker", "1");
                modCommon.IniFile_Write(iniPath, "Broker", "BRO_Host1", brokerIp);
                modCommon.IniFile_Write(iniPath, "Broker", "BRO_Port1", brokerPort);
            }
            // The Windows_Start_Run and RetryCycle keys are written with fixed values whatever the
            // settings are.
            modCommon.IniFile_Write(iniPath, "Option", "Windows_Start_Run", "0");
            modCommon.IniFile_Write(iniPath, "Option", "Standard_Result_Window", standardResultWindow);
            // The fifth character of server setting 081 chooses Port2: a value such as NNNNY gives
            // 9301, and any other character, or a shorter string, gives 9201.
            int port = (Operators.CompareString(Strings.UCase(Strings.Mid(modCommon.ServerSetupRead("00", "081"), 5, 1)), "Y", false) == 0) ? 9301 : 9201;
            modCommon.IniFile_Write(iniPath, "Server", "Port2", Conversions.ToString(port));
            string fileName = Application.StartupPath + @"\dur\IHiraDur\Sched.Ini";
            modCommon.IniFile_Write(fileName, "SendDur", "RetryCycle", "5");
            if (!String.IsNullOrWhiteSpace(saup))
            {
                // AdminCode comes from the site's Yoyangno and is written only for a non-blank
                // saup, so an earlier value stays otherwise.
                modCommon.IniFile_Write(fileName, "SyncDB", "AdminCode", modCommon.WKSREC[Conversions.ToInteger(saup)].Yoyangno);
            }
        }

        /// <summary>
        /// The order matters: the ini files are written first, then the registry is checked, and
        /// the COM objects are created last.
        /// </summary>
        public void Start(string saup)
        {
            if (this.UseDUR)
            {
                this.HIRADURCOMIniSave(saup);
                // Create runs only when the registry already pointed at this install and no client
                // exists. After a fresh registration nothing is created on this call, so a later
                // Start must follow.
                if (!this.HIRADURRegistry() && (this.Client == null))
                {
                    this.Create();
                    return;
                }
            }
        }

        /// <summary>
        /// Resolves the site code from the visit first, then delegates to Start(saup).
        /// </summary>
        public void Start(string ymd, string jinchal)
        {
            if (this.UseDUR)
            {
                string saup = this.GetSaup(ymd, jinchal);
                // CompareString treats null as equal to an empty string, so a null from a failed
                // GetSaup stops here without a second message.
                if (Operators.CompareString(saup, "", false) != 0)
                {
                    this.Start(saup);
                }
            }
        }

        /// <summary>
        /// Runs the same engine patient check for a screen that is independent of CsDUR's own
        /// fields. It holds its own three COM references, which are either supplied or created here
        /// and are fixed once the constructor ends. Show makes one late-bound call with nonPassive
        /// fixed to true, writes back only the shared connection, records and path, and returns
        /// nothing.
        /// </summary>
        public class 감염병의심정보
        {
            private readonly object durClient;
            private readonly object durPres;
            private readonly object durRltSet;

            public 감염병의심정보(object durClient = null, object durPres = null, object durRltSet = null)
            {
                // New COM objects are created only when Setup64 is not Y and at least one supplied
                // object is null; in that case all three are replaced, even the ones that were
                // supplied. Otherwise the supplied values are kept, and any of them may be null.
                if ((Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup64), "Y", false) != 0) && ((durClient == null) || ((durPres == null) || (durRltSet == null))))
                {
                    this.durClient = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.Client", ""));
                    this.durPres = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.Prescription", ""));
                    this.durRltSet = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("HiraDur.ResultSet", ""));
                }
                else
                {
                    this.durClient = RuntimeHelpers.GetObjectValue(durClient);
                    this.durPres = RuntimeHelpers.GetObjectValue(durPres);
                    this.durRltSet = RuntimeHelpers.GetObjectValue(durRltSet);
                }
            }

            public void Show(clsVarSetup.userRecord mUsrR, string saup, string ymd, string suname, string jumin)
            {
                // Without a client the method returns silently and the engine is never loaded.
                if (this.durClient != null)
                {
                    object engine = RuntimeHelpers.GetObjectValue(modCommon.DllReflection("pelnodexHiraDUREngine.dll", "clsHiraDUREngine"));
                    object[] arguments = new object[] { modCommon.myCon, modCommon.WSREC, modCommon.WKSREC, this.durClient, this.durPres, this.durRltSet, saup, jumin, suname, ymd, mUsrR, modCommon.BasePath, true };
                    // Flags 3, 4, 5 and 12 are false, so the readonly COM fields and the constant
                    // true are never written back; the engine receives BasePath where CsDUR passes
                    // APPPATH.
                    bool[] copyBack = new bool[] { true, true, true, false, false, false, true, true, true, true, true, true, false };
                    // LateCall discards any return value, so the caller gets no success flag.
                    NewLateBinding.LateCall(engine, null, "HIRADURPaitentInfo", arguments, null, null, copyBack, true);
                    if (copyBack[0])
                    {
                        modCommon.myCon = (MySqlConnection) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[0])), typeof(MySqlConnection));
                    }
                    if (copyBack[1])
                    {
                        modCommon.WSREC = (clsVarSetup.SuRec) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[1])), typeof(clsVarSetup.SuRec));
                    }
                    if (copyBack[2])
                    {
                        modCommon.WKSREC = (clsVarSetup.KwaSuRec[]) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[2])), typeof(clsVarSetup.KwaSuRec[]));
                    }
                    if (copyBack[6])
                    {
                        saup = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[6])), typeof(string));
                    }
                    if (copyBack[7])
                    {
                        jumin = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[7])), typeof(string));
                    }
                    if (copyBack[8])
                    {
                        suname = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[8])), typeof(string));
                    }
                    if (copyBack[9])
                    {
                        ymd = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[9])), typeof(string));
                    }
                    if (copyBack[10])
                    {
                        mUsrR = (clsVarSetup.userRecord) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[10])), typeof(clsVarSetup.userRecord));
                    }
                    if (copyBack[11])
                    {
                        modCommon.BasePath = (string) Conversions.ChangeType(RuntimeHelpers.GetObjectValue(RuntimeHelpers.GetObjectValue(arguments[11])), typeof(string));
                    }
                }
            }
        }
    }
}
