/*
 * Builds the list of tables a workstation database needs, then seeds a few lookup tables with
 * default rows. AddTableCreateMain collects table records into one list from three sources: a
 * fixed name list, optional hanbang names and four helper methods. It passes that list to
 * modCommon.TableCreate in a single call, and only then runs three seeding steps that read and
 * write those tables. Some names carry the current year, so each new calendar year asks for a
 * fresh set of names. Several seeding steps test for a marker row or code first, so that their
 * inserts happen only once.
 */
using cspVarSetup;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;

namespace lanviNix
{
    /// <summary>
    /// Holds only static methods. AddTableCreateMain builds and seeds the main table set, and
    /// AddTableCreateGumjin hands table creation to ChsMain.
    /// </summary>
    public class CreateTableUtils
    {
        /// <summary>
        /// Delegates the whole job to modCommon.Ref.ChsMain.CreateAllTables. It builds no list and
        /// does none of the seeding that AddTableCreateMain does.
        /// </summary>
        public static void AddTableCreateGumjin()
        {
            modCommon.Ref.ChsMain.CreateAllTables();
        }

        /// <summary>
        /// Order matters here: every record is gathered first and created in one TableCreate call,
        /// and the seeding runs afterwards. BaseList_pState_ADD queries baselist without checking
        /// that it exists, so it relies on baselist being in the list created just before it.
        /// </summary>
        public static void AddTableCreateMain()
        {
            // Current calendar year as a four-digit int, read once. The same value builds the
            // year-suffixed names and is compared in the switch below, so names and cases cannot
            // disagree if the year changes mid-run.
            int YY = DateAndTime.Today.Year;
            // Base table names, all created in the database given by WSREC.DBDir. Entries such as
            // sn, st and sl followed by YY produce different names each year, so a run in a new
            // year asks for that year's tables.
            string[] tableNameList = new string[]
            {
                "wj"
            ,"wjlog"
            ,"bh"
            ,"bh_latest"
            ,"bo"
            ,"bohojalist"
            ,"bhlog"
            ,"it"
            ,"itlog"
            ,"ich"
            ,"ichlog"
            ,"bsh"
            ,"bshlog"
            ,"reportwl"
            ,"reading"
            ,"readinglog"
            ,"card"
            ,"cardlog"
            ,"cash"
            ,"cashlog"
            ,"po"
            ,"suga"
            ,"ys"
            ,"yslog"
            ,"jk"
            ,"jklog"
            ,"yj"
            ,"yscolor"
            ,"ysquery"
            ,"yk"
            ,"ysrep"
            ,"groupbase"
            ,"me"
            ,"mc"
            ,"mce"
            ,"mcc"
            ,"kt"
            ,"sk"
            ,"skquery"
            ,"spreadcolumnsetting"
            ,"doctor"
            ,"br"
            ,"bs"
            ,"gh"
            ,"jh"
            ,"bsbase"
            ,"auth"
            ,"chasu"
            ,"chasulist"
            ,"jd"
            ,"initjego"
            ,"sd"
            ,"pt"
            ,"yb"
            ,"ye"
            ,"kc"
            ,"datachanged"
            ,"drugjojelist"
            ,"demoncom"
            ,"operation"
            ,"operationlog"
            ,"operationbase"
            ,"operationsub"
            ,"gd01"
            ,"gd02"
            ,"gd03"
            ,"gd04"
            ,"gd05"
            ,"gd09"
            ,"gd20"
            ,"gd22"
            ,"gd23"
            ,"ptlist"
            ,"ptprogress"
            ,"ptcodelist"
            ,"instrorder"
            ,"instrorderlist"
            ,"ptschedule"
            ,"tongjang"
            ,"breport"
            ,"me"
            ,"member"
            ,"sjc"
            ,"dr"
            ,"ca"
            ,"cap"
            ,"ct"
            ,"dp"
            ,"dur"
            ,"durlist"
            ,"durreasonlist"
            ,"inroll"
            ,"icd"
            ,"kor"
            ,"fd"
            ,"favorit"
            ,"odr"
            ,"consult"
            ,"so"
            ,"kgs"
            ,"labbase"
            ,"barlist"
            ,"blwait"
            ,"optometry"
            ,"optometrylog"
            ,"optic_input"
            ,"optic_work"
            ,"input"
            ,"inputlog"
            ,"eyeexam"
            ,"eyeexamsub"
            ,"eyeexamcode"
            ,"eyeexamorder"
            ,"eyeop"
            ,"eyemc"
            ,"glasses"
            ,"bloodout"
            ,"labinterface"
            ,"eqwait"
            ,"eqintf"
            ,"eqreturn"
            ,"eqvalue"
            ,"employee"
            ,"ak"
            ,"addorder"
            ,"jsd"
            ,"jsdlog"
            ,"sung"
            ,"batchcode"
            ,"ltcdrglist"
            ,"ltcdrglistlog"
            ,"adrg"
            ,"adrglist"
            ,"nsnh"
            ,"ins"
            ,"medilist"
            ,"ingchart"
            ,"computer"
            ,"ttsorder"
            ,"cc"
            ,"progressnote"
            ,"progressnotelog"
            ,"nstpr"
            ,"misu"
            ,"tbjbd43"
            ,"tbjbd44"
            ,"tbjbd46"
            ,"tbjbd47"
            ,"tbjbd48"
            ,"tbjbd52"
            ,"tbjbd55"
            ,"tbjbd56"
            ,"tbjbd63"
            ,"durreason"
            ,"medindate"
            ,"nmessage2"
            ,"nmessage4"
            ,"nmsgdis"
            ,"ysformula"
            ,"besikcode"
            ,"besiklist"
            ,"vs"
            ,"ns"
            ,"nslogs"
            ,"nso"
            ,"nsologs"
            ,"nsdrg"
            ,"ntp"
            ,"ntpcode"
            ,"ntps"
            ,"nsiosheet"
            ,"insulin"
            ,"drgreport"
            ,"drgbase"
            ,"sdr"
            ,"pstatus"
            ,"progset"
            ,"stayoverlist"
            ,"dementiaresultlist"
            ,"InfectList"
            ,"payadded"
            ,"payslist"
            ,"paysubmit"
            ,"patientstate"
            ,"foodstaff", "fixedform", "fixedformsign", "fixedformauth", "makefixform"
            ,"sm"
            ,"druginlist"
            ,"mix"
            ,"nedisorder"
            ,"pgs"
            ,"phamin"
            ,"psysingletherapy"
            ,"smartcheckresult"
            ,"smsyj"
            ,"ss" ,"c1002", "h0602", "h0702", "h0703", "h0802", "h0803", "m0502"
            ,"piinformation","irinfo","irpckind","irpcroot","irpcpart","irpcvolm","irlotno"
            ,"md", "mdlogs", "gumhis"
            ,"vcodeinsk"
            ,"baselist"
            ,"firstchart"
            ,"firstchartlog"
            ,"yakga"
            ,"jaeryo"
            ,$"sn{YY}",$"st{YY}",$"sl{YY}"
            ,"hosbackuplog"
            ,"hosbackupcheck"
            ,"civilasslist"
            ,"incomplete"
            ,"incompleteul", "incompleteli", "incompletedtul", "incompletedtli"
            ,"plversion"
            ,"codecolor"
            ,"ceruserauth"
            ,"khealth_report"
            ,"view_version"
            ,"medinfo"
            ,"medinfoimage"
            ,"kcd"
            ,$"cj{YY}", $"kj{YY}", $"cp{YY}", $"cj{YY}log", $"kj{YY}log", $"cp{YY}log"
            ,"sugaclassbase"
            ,"sugaclassbases"
            ,"catheterlist"
            ,"gm"
            ,"tb"
            , "readonlylog"
            , "toorecord"
            , "ts_base"
            , "ts_head"
            , "ts_value"
            , "basejumsu"
            , "printstatus"
            };

            // Accumulates every table record. The helper methods below append to this same list
            // before it goes to TableCreate.
            List<clsVarSetup.CreateTableRecord> ctList = new List<clsVarSetup.CreateTableRecord>();
            foreach (string tableName in tableNameList)
            {
                // Stays empty unless a case below assigns a group. The value is passed unchanged
                // as the third CreateTableRecord argument.
                var extName = "";
                // Uses when-guards rather than constant case labels because the year-bearing names
                // are built at run time, and C# case labels must be constants.
                switch (tableName)
                {
                    // The three year-suffixed sn, st and sl names get the sunap group. A plain sn
                    // without the year would fall through and keep the empty group.
                    case string _ when tableName == $"sn{YY}":
                    case string _ when tableName == $"st{YY}":
                    case string _ when tableName == $"sl{YY}":
                        extName = "sunap";
                        break;
                    // The six cj, kj and cp names, each with and without the log suffix, get the
                    // jego group.
                    case string _ when tableName == $"cj{YY}":
                    case string _ when tableName == $"kj{YY}":
                    case string _ when tableName == $"cp{YY}":
                    case string _ when tableName == $"cj{YY}log":
                    case string _ when tableName == $"kj{YY}log":
                    case string _ when tableName == $"cp{YY}log":
                        extName = "jego";
                        break;
                    // These ir tables keep the empty group but are created only when setting
                    // Setup211 starts with Y. UCase makes the test accept a lower-case y as well.
                    case string _ when tableName == $"irinfo" || tableName == $"irpckind" || tableName == $"irpcroot" || tableName == $"irpcpart" || tableName == $"irpcvolm" || tableName == $"irlotno":
                        if ((Strings.UCase(Strings.Left(modCommon.WSREC.Setup211, 1)) != "Y"))
                        {
                            // Skips the Add below, so no record is queued for this table at all.
                            continue;
                        }
                        break;
                }
                // Every name that reaches this point is placed in WSREC.DBDir, grouped or not.
                ctList.Add(new clsVarSetup.CreateTableRecord(modCommon.WSREC.DBDir, tableName, extName));
            }
            // Hanbang tables are added only when HanbangYn is set. They bypass the switch above,
            // so none of them gets a group or the Setup211 check.
            if (modCommon.WSREC.HanbangYn)
            {
                string[] hanbangTableList = new string[] {
                                "hgd01", "hgd02", "hgd03", "hgd04"
                    ,"hsuga", "hys", "hyslog"
                    ,"hjk", "hjklog", "hyj", "hgd01"
                    ,"hyscolor", "hysquery"
                    , "hsk", "hskquery"
                    , "hyakjae", "hmc", "hmce", "hmcc"
                    , "chunalist", "hsm", "hyh", "hsjc"
                    , "hmd", "hmdlogs", "hgumhis", "hmedinfo", "hmedinfoimage", "hkcd"
                    , "hcheopcar"
                    , "hcheopsymptomcar"
                    , "hychimcar"
                };
                foreach (string tableName in hanbangTableList)
                {
                    ctList.Add(new clsVarSetup.CreateTableRecord(modCommon.WSREC.DBDir, tableName, ""));
                }
            }

            // These helpers append records whose first argument is a fixed name such as b2n, emr,
            // emrlog or cs2002log instead of WSREC.DBDir. Calling them before TableCreate puts
            // their tables into the same single create call.
            AddB2n(ctList);

            AddTablet(ctList);

            AddLogTable(ctList);

            AddEMRTable(ctList);

            // Creates every queued table over the shared myCon connection. The three seeding steps
            // after this work on tables this call is expected to have created.
            modCommon.TableCreate(modCommon.myCon, ctList);

            InfectListConv();

            KichoADD();

            BaseList_pState_ADD();
        }

        /// <summary>
        /// Appends the five tablet tables. The two log variants go to emrlog and the other three go
        /// to emr.
        /// </summary>
        private static void AddTablet(List<clsVarSetup.CreateTableRecord> ctList)
        {
            ctList.AddRange(new[]
            {
                new clsVarSetup.CreateTableRecord("emr", "tablet_call", "")
                ,new clsVarSetup.CreateTableRecord("emr", "tablet_patient", "")
                ,new clsVarSetup.CreateTableRecord("emrlog", "tablet_patientlog", "")
                ,new clsVarSetup.CreateTableRecord("emr", "tablet_image", "")
                , new clsVarSetup.CreateTableRecord("emrlog", "tablet_imagelog", "")
            });
        }
        /// <summary>
        /// Appends the single interface work table under b2n, with no group.
        /// </summary>
        private static void AddB2n(List<clsVarSetup.CreateTableRecord> ctList)
        {
            ctList.AddRange(new[]
            {
                new clsVarSetup.CreateTableRecord("b2n", "database_intrfc_work_tbl", "")
            });
        }

        /// <summary>
        /// Log tables that all go to cs2002log with an empty group. Many of them pair with base
        /// tables named in AddTableCreateMain, such as member with memberlog and doctor with
        /// doctorlog.
        /// </summary>
        private static void AddLogTable(List<clsVarSetup.CreateTableRecord> ctList)
        {
            var logs = new string[]
            {
                "memberlog", "foodstafflog", "eyeexamlog", "eyeexamsublog", "eyeexamcodelog"
                ,"glasseslog", "incompletelog", "operationsublog", "eyeoplog", "eyemclog"
                ,"yklog", "fixedformlog", "fixedformsignlog", "mdlog", "hmdlog", "vslog", "certificatelistlog", "certificatelistattrlog"
                ,"medinfolog", "hmedinfolog", "kcdlog", "hkcdlog", "baselistlog", "programlog", "toorecordlog", "tblog"
                ,"ts_baselog", "ts_headlog", "ts_valuelog", "doctorlog", "besiklistlog", "printstatuslog"
            };
            foreach (string tableName in logs)
            {
                ctList.Add(new clsVarSetup.CreateTableRecord("cs2002log", tableName, ""));
            }
        }
        /// <summary>
        /// Appends mrform and mrfbase under emr, with no group.
        /// </summary>
        private static void AddEMRTable(List<clsVarSetup.CreateTableRecord> ctList)
        {
            var str = new string[] { "mrform", "mrfbase" };
            foreach (string tableName in str)
            {
                ctList.Add(new clsVarSetup.CreateTableRecord("emr", tableName, ""));
            }
        }
        /// <summary>
        /// Calls UpdateErrorToDc on clsInfectManagement, which is loaded by name from
        /// cspInfectManagement.dll and invoked through late binding. The call is made only while
        /// today is on or before a fixed cutoff and infectlist exists in WSREC.DBDir.
        /// </summary>
        private static void InfectListConv()
        {
            // The yyyyMMdd strings compare correctly in ordinal order because every part is
            // zero-padded and ordered from year down to day. The && short-circuits, so once the
            // cutoff has passed the TableExists query is never made.
            if (string.Compare(DateTime.Now.ToString("yyyyMMdd"), "20220819", StringComparison.Ordinal) <= 0 && modCommon.TableExists(modCommon.WSREC.DBDir, "infectlist"))
            {
                // The method is called with no arguments, and its return value is ignored.
                NewLateBinding.LateCall(modCommon.DllRef("cspInfectManagement.dll", "clsInfectManagement", new object[0]), null, "UpdateErrorToDc", new object[0], null, null, null, true);
            }
        }
        /// <summary>
        /// Seeds three lookup stores: kpoint rows once, kt codes partly guarded by isExist, and two
        /// hkt rows for hanbang sites.
        /// </summary>
        private static void KichoADD()
        {
            string _sqlQuery;
            // Every kpoint step is skipped when kpoint is absent, because nothing in this file
            // creates it.
            if (modCommon.TableExists(modCommon.WSREC.DBDir, "kpoint"))
            {
                // Code 56 is the last row in the seed list, so finding it is taken to mean the
                // full list was already written.
                _sqlQuery = @"SELECT 1 FROM kpoint 
                   WHERE kpoint_code = '56' ";
                var dt = modCommon.My_SELECT(modCommon.myCon, _sqlQuery, modCommon.WSREC.DBDir);
                if (dt.Rows.Count == 0)
                {
                    // REPLACE INTO overwrites a row that clashes on a unique key instead of
                    // failing. A partly seeded table therefore does not stop the other rows from
                    // being written.
                    _sqlQuery = @" Replace INTO kpoint(kpoint_code, kpoint_myung) 
                        values 
                        ('01', '차트번호&유형'), 
                        ('02', '유형명칭'), 
                        ('03', '종별'), 
                        ('04', '초진일자(yyyy년 MM월 dd일'),  
                        ('05', '과목명'),  
                        ('06', '담당의사명'),  
                        ('07', 'X-Ray번호'),  
                        ('08', '수진자명'),  
                        ('09', '성별&나이'), 
                        ('10', '성별'), 
                        ('11', '나이'), 
                        ('12', '주민번호'), 
                        ('13', '사업장기호'), 
                        ('14', '사업명칭'), 
                        ('15', '피보명'),  
                        ('16', '피보주민'), 
                        ('17', '증번호'),  
                        ('18', '전화번호'), 
                        ('19', '핸드폰번호'), 
                        ('20', '주소'), 
                        ('21', 'E-Mail주소'), 
                        ('22', '차량번호'), 
                        ('23', '가해자'), 
                        ('24', '최종내원일자'), 
                        ('25', '직장명칭'), 
                        ('26', '취득일자'), 
                        ('27', '입원실'), 
                        ('28', '관계'), 
                        ('29', '사고일자'), 
                        ('30', '사고시각'), 
                        ('31', '승인일자'), 
                        ('32', '우편번호'), 
                        ('33', 'CT'), 
                        ('34', '초진연도(yyyy)'), 
                        ('35', '초진월(mm)'), 
                        ('36', '초진일(dd)'), 
                        ('37', '진료시간'), 
                        ('38', '발행년(yyyy)'), 
                        ('39', '발행월(MM)'), 
                        ('40', '발행일(dd)'), 
                        ('41', '√'), 
                        ('43', '취득일자'), 
                        ('44', '사업장기호'), 
                        ('45', '현재시간'), 
                        ('46', '생년월일'), 
                        ('47', '생년월일(yyyy)'), 
                        ('48', '생년월일(MM)'), 
                        ('49', '생년월일(dd)'), 
                        ('55', '접수시간(HH:mm)'), 
                        ('56', '내원사유')  ";
                    modCommon.My_EXECUTE(modCommon.myCon, _sqlQuery, modCommon.WSREC.DBDir);
                }

                // Disposed only on this path, because dt exists only when kpoint was found.
                dt.Dispose();
            }

            //테이블 확인후 변경
            Func<string, bool> isExist = Code => KtData.GetList("1", $"And kt_code = '{Code}'", false).Count > 0;
            // TableExist takes every argument by ref, so the literals are held in locals. The same
            // locals are reset before the hanbang check below, because this call may have changed
            // them.
            string refroute = "";
            string checkTable = "kt";
            bool showMessage = false;
            if (modCommon.TableExist(ref modCommon.myCon, ref refroute, ref modCommon.WSREC.DBDir, ref checkTable, ref showMessage))
            {
                // Codes 0491 and 5090 are inserted only when missing. The nine KtData.Insert calls
                // after them run on every call with no existence check.
                if (!isExist("0491")) KtData.Insert("0491", "지참주사(인슐린)", null, null);
                if (!isExist("5090")) KtData.Insert("5090", "간병비", null, null);
                KtData.Insert("2022", "I/O Sheet 내용", null, null);
                KtData.Insert("2023", "I/O Sheet Fluid 종류", null, null);
                KtData.Insert("2024", "I/O Sheet Diet 종류", null, null);
                KtData.Insert("1821", "심사과", null, null);
                KtData.Insert("1822", "사회사업실", null, null);
                KtData.Insert("1823", "검안실", null, null);
                KtData.Insert("6100", "일괄처방구분", null, null);
                KtData.Insert("6200", "외래환자분류", null, null);
                KtData.Insert("2070", "처방내역참고사항", null, null);

                // The C100, C200 and C300 rows act as markers. Each ConvertKt call runs only when
                // its row is absent, and the insert just before it keeps that conversion from
                // repeating on later calls.
                if (!isExist("C100"))
                {
                    KtData.Insert("C100", "반품사유", null, null);
                    KtRepository.ConvertKt("61", "C1");
                }
                if (!isExist("C200"))
                {
                    KtData.Insert("C200", "폐기사유", null, null);
                    KtRepository.ConvertKt("62", "C2");
                }
                if (!isExist("C300"))
                {
                    KtData.Insert("C300", "취소사유", null, null);
                    KtRepository.ConvertKt("63", "C3");
                }
                // Code 4200 gates the whole group. The seven child codes 4201 to 4207 are written
                // only together with it, so a later call adds none of them back even if one has
                // been removed.
                if (!isExist("4200"))
                {
                    //그룹데이터
                    KtData.Insert("4200", "용도", null, null);

                    //용도
                    KtData.Insert("4201", "보험회사 제출용", null, null);
                    KtData.Insert("4202", "경찰서 제출용", null, null);
                    KtData.Insert("4203", "법원 제출용", null, null);
                    KtData.Insert("4204", "대통령 제출용", null, null);
                    KtData.Insert("4205", "직장 제출용", null, null);
                    KtData.Insert("4206", "학교 제출용", null, null);
                    KtData.Insert("4207", "보건소 제출용", null, null);
                }
            }
            // This check runs whenever HanbangYn is set, whether or not the kt table was found
            // above.
            if (modCommon.WSREC.HanbangYn)
            {
                refroute = "";
                checkTable = "hgd04";
                showMessage = false;
                // The hkt rows are written only when hgd04 exists. The check uses a
                // different table from the one it writes to.
                if (modCommon.TableExist(ref modCommon.myCon, ref refroute, ref modCommon.WSREC.DBDir, ref checkTable, ref showMessage))
                {
                    // Two hkt rows with the same kt_myung that differ in kt_code and kt_kita.
                    // REPLACE INTO lets this statement run on every call instead of failing on a
                    // row that already exists.
                    _sqlQuery = " REPLACE INTO hkt";
                    _sqlQuery += " (kt_code, kt_myung, kt_kita, kt_username) ";
                    _sqlQuery += " VALUES ";
                    _sqlQuery += " ('1804', '침구실', '', ''), ";
                    _sqlQuery += " ('1904', '침구실', '04', '')  ";
                    modCommon.My_EXECUTE(modCommon.myCon, _sqlQuery, modCommon.WSREC.DBDir);
                }
            }
        }
        /// <summary>
        /// Adds six baselist rows with bl_gubun 11 and codes 1 to 6, every other column empty, but
        /// only when no row with that gubun exists yet. If even one gubun 11 row is present,
        /// nothing is added, so a partial set is never completed here. Unlike the kpoint and kt
        /// steps, it does not check that the table exists first.
        /// </summary>
        private static void BaseList_pState_ADD()
        {
            string sqlQuery = " SELECT 1 FROM baselist WHERE bl_gubun = '11' ";
            var dt = modCommon.My_SELECT(modCommon.myCon, sqlQuery, modCommon.WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                sqlQuery = " INSERT INTO baselist";
                sqlQuery += " ( bl_gubun, bl_code, bl_myung, bl_user, bl_etc1, bl_etc2, bl_etc3, bl_etc4, bl_etc5 )";
                sqlQuery += "  VALUES  ";
                sqlQuery += " ( 11, '1', '', '', '', '', '', '', '' ), ";
                sqlQuery += " ( 11, '2', '', '', '', '', '', '', '' ), ";
                sqlQuery += " ( 11, '3', '', '', '', '', '', '', '' ), ";
                sqlQuery += " ( 11, '4', '', '', '', '', '', '', '' ), ";
                sqlQuery += " ( 11, '5', '', '', '', '', '', '', '' ), ";
                sqlQuery += " ( 11, '6', '', '', '', '', '', '', '' ) ";
                modCommon.My_EXECUTE(modCommon.myCon, sqlQuery, modCommon.WSREC.DBDir);
            }
        }
    }
}
