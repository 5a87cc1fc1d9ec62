// cspVarSetup: the program's shared setup records (global and per-department settings, signed-in user, baselist groups).
using System.Collections.Generic;

namespace cspVarSetup
{
    /// <summary>
    /// Only nested types live here, and the shared values sit in variables of these types held
    /// elsewhere. Every record is a struct. Assigning one to a local, passing it by value, or
    /// storing it in an object or dynamic property (as MUsrR and mUsrR take the user record) makes
    /// an independent copy. Changes to that copy never reach the shared record, so write back to
    /// the original variable.
    /// </summary>
    public static class clsVarSetup
    {
        /// <summary>Global settings (setup XML / setup table), one per program: modCommon.WSREC.</summary>
        public struct SuRec
        {
            /// <summary>
            /// In a fresh record every string field is null, not empty, until settings are loaded
            /// into it. The SetupN names are not a continuous range: there is no Setup18, Setup28,
            /// Setup36, Setup37, Setup81, Setup189, Setup216, Setup217 or Setup226. A field name
            /// built from a number may therefore match no field.
            /// </summary>
            public string BackUpDir, ByungAllPrt, CapComPort, CapDir, CapEtc, ChartImgDir, ChartPrt, CheckDate, ChungDir;
            public string ChurbangPrt, ChurbangPrtProg, DBDir, DBEtc, DDDir, DiskDir, EdiAcceptDir, EdiDir, EdiSendDir;
            public string GdiskDir, Gigan, GumsasilPrt, HosName, IhakPrt, IlbanPer, InstallDate, JaboPer, JDaegi, JinChalImage;
            public string JinryoDir, JisiPickup, JojeLockGubun, JusasilPrt, KichoDir, KichoGum0, KichoGum1, KichoGum2;
            public string KichoGum3, KichoGum4, KichoGum5, KichoGum6, KichoGum7, KichoGum8, KichoGum9, KumakRound, Local;
            public string MisDir, MyungPrt, NursePrt, PandokPrt, PassWord, PhotoDir, PMagam, RollPrt, RollprtSet, ServerPath;
            public string SMagam, TewonYoyakPrt, TonggyePrt, TongjiPrt, ToyakjusaPrt, UserDir, VitalPrt, WeekChurbang, XrayPrt;
            public string YakukPrt, Yewe;
            public string Setup1, Setup2, Setup3, Setup4, Setup5, Setup6, Setup7, Setup8, Setup9, Setup10, Setup11, Setup12;
            public string Setup13, Setup14, Setup15, Setup16, Setup17, Setup19, Setup20, Setup21, Setup22, Setup23, Setup24;
            public string Setup25, Setup26, Setup27, Setup29, Setup30, Setup31, Setup32, Setup33, Setup34, Setup35, Setup38;
            public string Setup39, Setup40, Setup41, Setup42, Setup43, Setup44, Setup45, Setup46, Setup47, Setup48, Setup49;
            public string Setup50, Setup51, Setup52, Setup53, Setup54, Setup55, Setup56, Setup57, Setup58, Setup59, Setup60;
            public string Setup61, Setup62, Setup63, Setup64, Setup65, Setup66, Setup67, Setup68, Setup69, Setup70, Setup71;
            public string Setup72, Setup73, Setup74, Setup75, Setup76, Setup77, Setup78, Setup79, Setup80, Setup82, Setup83;
            public string Setup84, Setup85, Setup86, Setup87, Setup88, Setup89, Setup90, Setup91, Setup92, Setup93, Setup94;
            public string Setup95, Setup96, Setup97, Setup98, Setup99, Setup100, Setup101, Setup102, Setup103, Setup104;
            public string Setup105, Setup106, Setup107, Setup108, Setup109, Setup110, Setup111, Setup112, Setup113, Setup114;
            public string Setup115, Setup116, Setup117, Setup118, Setup119, Setup120, Setup121, Setup122, Setup123, Setup124;
            public string Setup125, Setup126, Setup127, Setup128, Setup129, Setup130, Setup131, Setup132, Setup133, Setup134;
            public string Setup135, Setup136, Setup137, Setup138, Setup139, Setup140, Setup141, Setup142, Setup143, Setup144;
            public string Setup145, Setup146, Setup147, Setup148, Setup149, Setup150, Setup151, Setup152, Setup153, Setup154;
            public string Setup155, Setup156, Setup157, Setup158, Setup159, Setup160, Setup161, Setup162, Setup163, Setup164;
            public string Setup165, Setup166, Setup167, Setup168, Setup169, Setup170, Setup171, Setup172, Setup173, Setup174;
            public string Setup175, Setup176, Setup177, Setup178, Setup179, Setup180, Setup181, Setup182, Setup183, Setup184;
            public string Setup185, Setup186, Setup187, Setup188, Setup190, Setup191, Setup192, Setup193, Setup194, Setup195;
            public string Setup196, Setup197, Setup198, Setup199, Setup200, Setup201, Setup202, Setup203, Setup204, Setup205;
            public string Setup206, Setup207, Setup208, Setup209, Setup210, Setup211, Setup212, Setup213, Setup214, Setup215;
            public string Setup218, Setup219, Setup220, Setup221, Setup222, Setup223, Setup224, Setup225, Setup227, Setup228;
            public string Setup229, Setup230, Setup231, Setup232, Setup233, Setup234, Setup235, Setup236, Setup237, Setup238;
            public string Setup239, Setup240, Setup241, Setup242, Setup243, Setup244, Setup245, Setup246, Setup247, Setup248;
            public string Setup249, Setup250, Setup251;
            /// <summary>
            /// Flags start false in a fresh record, so an unset flag reads as off.
            /// </summary>
            public bool ByEntryAlwaysShowDC, CaptureYn, CityYn, DDDispYN, GumsasilYn, HanbangYn, HanLocalYn, IbwonYn, IhakYn;
            public bool InfoYn, Jaboyn, JaegoYn, Jinmc, Jinsk, Jinys, JusasilYn, listAscending, NonYn, notDrugInfo, PandokYn;
            public bool PassYn, PhotoYn, RollprtYn, SanjaeYn, SnEntryYn, ttsYn, UnLock_ActingData, UseCommonForm;
            public bool UseEngSkName, UseReading, XrayYn, YakukYn, 지원데이타체크_향정마약만;
        }

        /// <summary>Per-department (saup 1..4) settings: modCommon.WKSREC[saup].</summary>
        public struct KwaSuRec
        {
            /// <summary>
            /// One record per department. As in SuRec, unset strings are null, and kSetup25 is not
            /// among the numbered fields.
            /// </summary>
            public string Yoyangno, SYoyangNo, Myung1, Myung2, SangHo, Daepyo, SaupNo, TelNo, FaxNo, EmailAddr, PostNo, Address;
            public string JaboJongbyul, Boho, Name, MyunHeoNo, Kwamok, Sahoiyn, Yaksayn, EdiID, EdiKey, EdiIngam, EdiAcceptID;
            public string ChungName, ChungJuminNo, Fdd, BankNo, Bank, BankName;
            public string kSetup1, kSetup2, kSetup3, kSetup4, kSetup5, kSetup6, kSetup7, kSetup8, kSetup9, kSetup10, kSetup11;
            public string kSetup12, kSetup13, kSetup14, kSetup15, kSetup16, kSetup17, kSetup18, kSetup19, kSetup20, kSetup21;
            public string kSetup22, kSetup23, kSetup24, kSetup26, kSetup27, kSetup28, kSetup29, kSetup30;
        }

        /// <summary>The signed-in user: identity, rank, department, permissions and certificate state.</summary>
        public struct userRecord
        {
            /// <summary>
            /// The permission fields (All and the a-prefixed ones) are strings, not flags, so
            /// callers compare their text. In a fresh record certIndex is 0 and certYes and
            /// certSave are false.
            /// </summary>
            public string ID, Name, Part, Bu, Jinchal, ReadingAuth, MeditongId;
            public string All, aSelect, aInsert, aDelete, aUpdate, aPrint;
            public int certIndex;
            public bool certYes, certSave;
        }

        /// <summary>One table to create: database, table name, and the group (data dir) its definition belongs to.</summary>
        public struct CreateTableRecord
        {
            /// <summary>
            /// default(CreateTableRecord) leaves all three fields null; the constructor fills them
            /// in one call, in the order database, table, data dir.
            /// </summary>
            public string DBName, TbName, DataDir;

            public CreateTableRecord(string dbName, string tbName, string dataDir)
            {
                DBName = dbName;
                TbName = tbName;
                DataDir = dataDir;
            }
        }

        /// <summary>EMR certificate state (declared by modCommon.certR; no fields read).</summary>
        public struct EMRCertRecord
        {
        }

        /// <summary>Baselist settings grouped by bl_gubun: modCommon.BaseListR.</summary>
        public struct BaseListRecord
        {
            /// <summary>
            /// In a fresh record the text field is null and bsCodeDisp is 0.
            /// </summary>
            public string FixedForm_FallGubun;
            public int bsCodeDisp;
            /// <summary>
            /// These nested records are structs held by value inside this one. A flag therefore
            /// changes only through the whole path on the shared variable, e.g. BaseListR.청구마감.사용 =
            /// true. Copying 청구마감 to a local and setting 사용 there leaves BaseListR unchanged.
            /// </summary>
            public UseRecord EMR인증, 수납마감, 외래수납마감, 청구마감, 첩약건보, 수액항목용법적용;
            public B2nRecord B2n;
            public EMR서식Record EMR서식;
            public MediTongRecord MediTong;
            public 검안실Record 검안실;
            public 기간Record 기간;
            public 실손보험청구Record 실손보험청구;
            public 열람Record 열람;
            public 지원실Record 지원실;
            public 진료실Record 진료실;
            public 투석실Record 투석실;
            public 병동Record 병동;

            /// <summary>
            /// The property getter creates the array on the record it is read from, because ??=
            /// assigns this field. When it is read through a copy, such as a readonly field or a
            /// value returned by another property, each read yields a new empty array and writes
            /// are lost. Once the array is created, copies of the record share it. Its ten elements
            /// start with Myung null; indexes run 0 to 9.
            /// </summary>
            private 기초검사Record[] _기초검사항목;
            /// <summary>The ten basic-exam items (0-based); created empty on first read.</summary>
            public 기초검사Record[] 기초검사항목 { get => _기초검사항목 ??= new 기초검사Record[10]; set => _기초검사항목 = value; }
        }

        public struct UseRecord { public bool 사용; }
        public struct B2nRecord { public bool Use, CreatePrev3MonthsVw; }
        public struct EMR서식Record { public bool Web연동동의서서명사용연동; }
        public struct MediTongRecord { public string QpisOfficeCode, QpisUri; }
        public struct 기간Record { public int 퇴원후기간_일; }
        public struct 실손보험청구Record { public string CIip, CIport; }
        public struct 열람Record { public string 외래조회기간; }
        public struct 지원실Record { public string PACS구분; }
        public struct 진료실Record { public bool 전체증상제외; }
        public struct 투석실Record { public bool 투석오더사용여부; }
        public struct 병동Record { public bool 용법액팅기본시간적용; }
        public struct 기초검사Record { public string Myung; }
        public struct ForumViewerRecord { public string id, pwd; }

        public struct 검안실Record
        {
            public bool 안과검사환자연동;
            /// <summary>
            /// Embedded by value like the other nested records; its id and pwd start null.
            /// </summary>
            public ForumViewerRecord forumViewer;

            /// <summary>
            /// This is lazy like 기초검사항목, so reads through a copy build a fresh empty dictionary
            /// each time. With the default comparer keys are case-sensitive, and Add with an
            /// existing code throws ArgumentException, while the indexer setter overwrites.
            /// </summary>
            private Dictionary<string, string> _항목;
            /// <summary>Exam kinds (code to name); created empty on first read.</summary>
            public Dictionary<string, string> 항목 { get => _항목 ??= new Dictionary<string, string>(); set => _항목 = value; }
        }

        /// <summary>The VB string/number helpers the converted code reaches as VB.X.</summary>
        public static class VB
        {
            /// <summary>
            /// Reads the leading number and ignores what follows. Val("12.5kg") is 12.5, and text
            /// that does not start with a number, such as "kg12", gives 0 instead of throwing.
            /// </summary>
            public static double Val(string s) => Microsoft.VisualBasic.Conversion.Val(s);
            /// <summary>
            /// Puts delimiter between the items: Join(new[] {"a", "b"}, ",") gives "a,b".
            /// </summary>
            public static string Join(string[] items, string delimiter) => Microsoft.VisualBasic.Strings.Join(items, delimiter);
            /// <summary>
            /// Returns the first length characters, or the whole string when it is shorter.
            /// Left("abcdef", 3) is "abc" and Left("ab", 5) is "ab"; a negative length throws
            /// ArgumentException.
            /// </summary>
            public static string Left(string s, int length) => Microsoft.VisualBasic.Strings.Left(s, length);
        }
    }
}
