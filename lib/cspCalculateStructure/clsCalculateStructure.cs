// cspCalculateStructure: the claim-calculation records (VB Structure-style) shared by the order and calculation code.
using System;
using System.Collections.Generic;
using System.Data;

namespace cspCalculateStructure
{
    /// <summary>
    /// Only a container: it has no members of its own, and every record below is a nested type that
    /// callers name as clsCalculateStructure.jrRecord and so on.
    /// </summary>
    public class clsCalculateStructure
    {
        /// <summary>Visit (jr table) record; the DataRow constructor reads the jr_* columns.</summary>
        public struct jrRecord
        {
            /// <summary>
            /// Unless Columns overrides it, each field is read from "jr_" plus its name in lower
            /// case, so Saup reads jr_saup and Etc12 reads jr_etc12. The record starts from new
            /// jrRecord() rather than Initialize, so a string whose column the row lacks stays
            /// null, not "".
            /// </summary>
            public string Saup, Weibgu, Chart, Yuhyung, Jinchal, Dd, Ymd, Chojae, Yewe, Time, Jy, Gongje, Gongsang, ChkTime, Username,
                Suname, Jumin, Sex, SaupKiho, Jungno, Piboname, Jongbl, Kwamok, SisulKiho, sjHuhyu, sjGubun, Stat, Simsa, Gongdong,
                Caltext, Etc1, Etc2, Etc3, Etc4, Etc5, Etc12, Vcode, Np, disNumber, inCert, encType, birthDay, Jr1, Jr2, Jr3, Jr4;
            /// <summary>
            /// Fill converts these through RecordUtil.Number. A text value "1,000" stops at the
            /// comma and gives 1, and DBNull gives 0. Bigub is the one field read from a column
            /// that breaks the naming pattern.
            /// </summary>
            public double Auto, Toyak, Chong, Bon, Chung, Bigub, Gyobu, Chongto, Gigan, Age, teChongto;

            /// <summary>
            /// Keys are compared with the dictionary's default, case-sensitive comparer against the
            /// exact field name, so a key must be spelled like the field ("Bigub").
            /// </summary>
            private static readonly Dictionary<string, string> Columns = new Dictionary<string, string> { { "Bigub", "jr_bigupyeo" } };

            public jrRecord(DataRow dR)
            {
                // Fill works on a boxed copy, so its result has to be cast back and assigned to
                // this; otherwise the constructed struct would keep its defaults.
                this = (jrRecord)RecordUtil.Fill(new jrRecord(), "jr_", Columns, c => RecordUtil.Value(dR, c));
            }
        }

        /// <summary>Order line (jy table) record; the DataRow constructor and SetFieldsFromStruct read the jy_* columns.</summary>
        public struct jyRecord
        {
            /// <summary>
            /// Gumsaymd is the one string field whose column (jy_gumymd) is not "jy_" plus its
            /// lower-cased name; the rest follow the pattern, e.g. ysCode reads jy_yscode.
            /// </summary>
            public string Ymd, ysCode, Myung, Gu, Wecode, hCode, mCode, Yongbup, Simya, Extendcode, Gumsaymd, Changeymd, gsChk, Username,
                Giwang, dpGubun, dpCode, SutakKiho, Send, bCode, jCode, Chamgo, Bs, ybChasu, Jy6, Jy7, Jy8, Jy10, Jy11, OrderDay, TewonYak,
                inCert, Etc12, orderNumber, durNumber, jyEtc1, pYongbup;
            /// <summary>
            /// The p-prefixed fields read jy_o-prefixed columns through Columns (pIlto from
            /// jy_oilto). The other doubles follow the jy_ pattern and go through
            /// RecordUtil.Number.
            /// </summary>
            public double Auto, jrAuto, Dup, mcAuto, Danga, Jumsu, Ilto, Haesu, Chongto, Htoyak, Gyobu, Kumak, rIlto, mIlto, lIlto, dIlto, bIlto,
                OrderChongto, pIlto, pHaesu, pChongto;

            private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
            {
                { "Gumsaymd", "jy_gumymd" }, { "pIlto", "jy_oilto" }, { "pHaesu", "jy_ohaesu" }, { "pChongto", "jy_ochongto" }, { "pYongbup", "jy_oyongbup" }
            };

            public jyRecord(DataRow dR)
            {
                // Same as jrRecord: a fresh record is filled, so absent string columns leave null
                // and absent number columns leave 0.
                this = (jyRecord)RecordUtil.Fill(new jyRecord(), "jy_", Columns, c => RecordUtil.Value(dR, c));
            }

            /// <summary>Fills the fields from the current row of a reader (columns not selected keep their value).</summary>
            public void SetFieldsFromStruct(IDataRecord reader)
            {
                // Fill starts from the current fields rather than a new record, so a field whose
                // column the reader did not select keeps its earlier value. Column names are
                // matched without regard to case, and for a repeated name the first column wins.
                // Because the method assigns this, calling it on a copy changes only that copy,
                // for example a struct read from a list indexer or a readonly field.
                this = (jyRecord)RecordUtil.Fill(this, "jy_", Columns, RecordUtil.Values(reader));
            }
        }

        /// <summary>Diagnosis (js table) record.</summary>
        public struct jsRecord
        {
            public string Saup, Weibgu, Chart, Yuhyung, Jinchal, Ymd, skCode;
            public double Dup;

            public jsRecord(DataRow dR)
            {
                // Columns is null here, so every field follows the js_ pattern; skCode reads
                // js_skcode.
                this = (jsRecord)RecordUtil.Fill(new jsRecord(), "js_", null, c => RecordUtil.Value(dR, c));
            }
        }

        /// <summary>Key of a receipt to reprint.</summary>
        public struct reSnRecord
        {
            /// <summary>
            /// There is no row constructor: the fields are set by the caller and start as null.
            /// </summary>
            public string Saup, Chart, Ymd, Yuhyung, Jinchal;
        }

        /// <summary>Admission record used by the calculation.</summary>
        public struct ittRecord
        {
            public string Chojae, Ibymd;
        }

        /// <summary>Totals of a calculation (COVID-19 amounts).</summary>
        public struct totalRecord
        {
            public double covMedKumak, covInjKumak, covMedChongKumak, covMedBonKumak, covMedChungKumak;
        }

        /// <summary>Settings of the calculation day.</summary>
        public struct swRecord
        {
            /// <summary>
            /// The Korean field name is used as it stands and is filled by the caller like the
            /// other fields.
            /// </summary>
            public string Ghyn, 비대면진료시범사업;
            public bool isInspect;
        }

        /// <summary>Visit plus day settings, passed to the date checks.</summary>
        public struct calculateDateRecord
        {
            public jrRecord jrR;
            /// <summary>
            /// Both members are structs, so this record holds copies; changing jrR here does not
            /// change the visit record it was copied from.
            /// </summary>
            public swRecord swR;
        }

        /// <summary>Patient passed to the nurse-record screens.</summary>
        public class PatientDataForGan
        {
        }

        /// <summary>Row of the su table (columns su_*).</summary>
        public struct sugaStructure
        {
            public string Code, Ymd, Bunryu, korMyung, engMyung, Gasan, Susul, Sanmyung, Jang, Subs, sBunryu, Gu, Jungji, hCode, mCode, Multiple, Gonghyu, Simya, Nai, Noin, Ilban, Hyungbu, Sunghyung, Neuro, lDrg, wDrg, ER, Drg, jaboNot, Quality, Xray, spCode, Np;
            public double lDanga, Danga, Jumsu;
            /// <summary>
            /// Initialize sets every public string field to "" and every primitive field to 0. It
            /// assigns the result back to this for the same boxing reason as the constructors.
            /// Without this call the strings are null.
            /// </summary>
            public void Initialize() => this = ((sugaStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the ya table (columns ya_*).</summary>
        public struct yakgaStructure
        {
            public string Code, Ymd, Myung, Bunryu, TejangGu, Danwi, Age, ageDanwi, Bigo, Bigub, cFixed, Cymd, Daeche, delGu, Dongdeung, Dur, equalCode, Fixed, Gupyeo, Jojegu, Junmun, Multiple, Rarity, Site, Sungbun, Toyeo, yaNot, Yewe1, Yewe2, Yewe3, Etc1, Etc2, Etc3, Etc4, Etc5, Etc6, Etc7, Etc8, Etc9, Etc10;
            public double Danga, Tejang;
            public void Initialize() => this = ((yakgaStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the ij table (columns ij_*).</summary>
        public struct jaeryoStructure
        {
            public string Code, Ymd, Myung, classCode, className, Danwi, Gupyeo, Jaejil, Multiple, Site, Size, suibSite, Etc1, Etc2, Etc3, Etc4, Etc5;
            public double Danga;
            public void Initialize() => this = ((jaeryoStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the ys table (columns ys_*).</summary>
        public struct ysStructure
        {
            public string Code, Bunryu, Jinchal, Danwi, Day, DayCheck, DCode, Haesu, HaesuCheck, Ilto, AddIlto, MinIlto, Addwg, Maxwg, Minwg, Amp, buCode, gmCode, hmCode, skCode, Chamgo, Jobang, Jungji, notBatch, productCode, Special, Sungbun, sutakGu, Username, WeChk, Yakgu, Yewe, Yongbup, Yoyangno, acctDept, acctMyung, Etc1, Etc2, Etc3, Etc4, Etc5, Etc6, Etc7, Etc8, Etc9, Etc10, Etc11, Etc12, Etc13, Etc14, Etc15;
            public double MaxIlto;
            public void Initialize() => this = ((ysStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the ys table (columns ys_*).</summary>
        public struct hysStructure
        {
            public string Code, Bunryu, Jinchal, Danwi, Day, DayCheck, DCode, Haesu, HaesuCheck, Ilto, AddIlto, MinIlto, Addwg, Maxwg, Minwg, Amp, Basis, Bigup, boHoon, buCode, gmCode, hmCode, skCode, spCode, hChk, subChk, notJumsu, notLDRG, Chamgo, Jobang, Jungji, Sungbun, sutakGu, Username, WeChk, Yakgu, Yewe, Yongbup, Yoyangno, Etc1, Etc2, Etc3, Etc4, Etc5;
            public double MaxIlto, childIlto1, childIlto2, childIlto3, childIlto4;
            public void Initialize() => this = ((hysStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the jk table (columns jk_*).</summary>
        public struct jkStructure
        {
            public string Code, Ymd, yCode, yCodeCheck, korMyung, engMyung, engName, Age, ageDanwi, boGasan, boGu, jbGasan, jbGu, sjGasan, sjGu, Daeche, Dur, Extend, GhCheck, MaCheck, NaiCheck, NoinCheck, SmCheck, XrayCheck, Multiple, Username, Etc1, Etc2, Etc3, Etc4, Etc5, Etc6, Etc7, Etc8, Etc9, Etc10;
            public double Tejang, BoDanga, BoKDanga, BoSDanga, jbDanga, JbKDanga, JbSDanga, IlDanga;
            /// <summary>
            /// These are ints, so Initialize sets them to 0. In hjkStructure the same names are
            /// strings and become "".
            /// </summary>
            public int AddPct, MinusPct;
            public void Initialize() => this = ((jkStructure)RecordUtil.Initialize(this));
        }

        /// <summary>Row of the jk table (columns jk_*).</summary>
        public struct hjkStructure
        {
            public string Code, Ymd, yCode, yCodeCheck, korMyung, engMyung, AddPct, MinusPct, Age, ageDanwi, boGasan, boGu, jbGasan, jbGu, sjGasan, sjGu, Daeche, Dur, Extend, GhCheck, MaCheck, NaiCheck, NoinCheck, SmCheck, XrayCheck, Username, Etc1, Etc2, Etc3;
            public double Tejang, BoDanga, BoKDanga, BoSDanga, jbDanga, JbKDanga, JbSDanga, IlDanga;
            public void Initialize() => this = ((hjkStructure)RecordUtil.Initialize(this));
        }
    }
}
