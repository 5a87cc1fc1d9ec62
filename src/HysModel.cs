/*
 * Holds one HYS record as a flat set of settable properties, each a plain pass-through to a
 * private backing field with no validation, trimming or conversion. An instance is either created
 * empty, leaving every string member null and every decimal member 0, or created from an
 * IDataReader, in which case filling its properties is handed entirely to
 * DataReaderEx.SetProperties.
 */
using ConvenientLib.Common.Sqls;

using System.Data;

namespace lanviNix
{
    /// <summary>
    /// HYS 파일값
    /// </summary>
    public class HysModel
    {
        #region 변수
        /// <summary>
        /// Backing fields are touched only through the matching properties below, so any code that
        /// sets a property writes straight into these fields and nothing else.
        /// </summary>
        private string _Code;
        private string _Hmcode;
        private string _Yakgu;
        private string _Sutakgu;
        private string _Yoyangno;
        private string _Bunryu;
        private string _Danwi;
        private string _Dcode;
        private string _Haesu;
        private string _Ilto;
        private string _Day;
        private string _Bucode;
        private string _Bubcode;
        private string _Skcode;
        private string _Jungji;
        private string _Yewe;
        private string _Gmcode;
        private string _Amp;
        private string _Daycheck;
        private string _Haesucheck;
        private string _Yongbup;
        private string _Jobang;
        private string _Chamgo;
        private string _Sungbun;
        private string _Username;
        private string _Minwg;
        private string _Maxwg;
        private string _Addwg;
        private string _Minilto;
        private string _Addilto;
        private string _Wechk;
        private string _Spcode;
        private string _Hchk;
        private string _Notldrg;
        private string _Bigup;
        private string _Bohoon;
        private string _Jinchal;
        /// <summary>
        /// Maxilto is decimal rather than string, so an instance that was never filled reports 0
        /// here instead of null, and an unset value cannot be told apart from a stored zero.
        /// </summary>
        private decimal _Maxilto;
        private string _Notjumsu;
        /// <summary>
        /// Childilto1 to Childilto4 are decimal like Maxilto and likewise default to 0 rather than
        /// null when left unset.
        /// </summary>
        private decimal _Childilto1;
        private decimal _Childilto2;
        private decimal _Childilto3;
        private decimal _Childilto4;
        private string _Subchk;
        /// <summary>
        /// From here Etc1 to Etc25 are declared in numeric order, except that Acctdept and
        /// Acctmyung sit between Etc5 and Etc6 and Notacting sits between Etc20 and Etc21; the
        /// property list below keeps the same order.
        /// </summary>
        private string _Basis;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;
        private string _Acctdept;
        private string _Acctmyung;
        private string _Etc6;
        private string _Etc7;
        private string _Etc8;
        private string _Etc9;
        private string _Etc10;
        private string _Etc11;
        private string _Etc12;
        private string _Etc13;
        private string _Etc14;
        private string _Etc15;
        private string _Etc16;
        private string _Etc17;
        private string _Etc18;
        private string _Etc19;
        private string _Etc20;
        private string _Notacting;
        private string _Etc21;
        private string _Etc22;
        private string _Etc23;
        private string _Etc24;
        private string _Etc25;
        #endregion

        #region 프로퍼티
        /// <summary>
        /// Every property accepts any value, including null or an empty string, and returns exactly
        /// what was last stored, so callers must do their own checks before relying on a value.
        /// </summary>
        public string Code { get => _Code; set => _Code = value; }
        public string Hmcode { get => _Hmcode; set => _Hmcode = value; }
        public string Yakgu { get => _Yakgu; set => _Yakgu = value; }
        public string Sutakgu { get => _Sutakgu; set => _Sutakgu = value; }
        public string Yoyangno { get => _Yoyangno; set => _Yoyangno = value; }
        public string Bunryu { get => _Bunryu; set => _Bunryu = value; }
        public string Danwi { get => _Danwi; set => _Danwi = value; }
        public string Dcode { get => _Dcode; set => _Dcode = value; }
        public string Haesu { get => _Haesu; set => _Haesu = value; }
        public string Ilto { get => _Ilto; set => _Ilto = value; }
        public string Day { get => _Day; set => _Day = value; }
        public string Bucode { get => _Bucode; set => _Bucode = value; }
        public string Bubcode { get => _Bubcode; set => _Bubcode = value; }
        public string Skcode { get => _Skcode; set => _Skcode = value; }
        public string Jungji { get => _Jungji; set => _Jungji = value; }
        public string Yewe { get => _Yewe; set => _Yewe = value; }
        public string Gmcode { get => _Gmcode; set => _Gmcode = value; }
        public string Amp { get => _Amp; set => _Amp = value; }
        public string Daycheck { get => _Daycheck; set => _Daycheck = value; }
        public string Haesucheck { get => _Haesucheck; set => _Haesucheck = value; }
        public string Yongbup { get => _Yongbup; set => _Yongbup = value; }
        public string Jobang { get => _Jobang; set => _Jobang = value; }
        public string Chamgo { get => _Chamgo; set => _Chamgo = value; }
        public string Sungbun { get => _Sungbun; set => _Sungbun = value; }
        public string Username { get => _Username; set => _Username = value; }
        public string Minwg { get => _Minwg; set => _Minwg = value; }
        public string Maxwg { get => _Maxwg; set => _Maxwg = value; }
        public string Addwg { get => _Addwg; set => _Addwg = value; }
        public string Minilto { get => _Minilto; set => _Minilto = value; }
        public string Addilto { get => _Addilto; set => _Addilto = value; }
        public string Wechk { get => _Wechk; set => _Wechk = value; }
        public string Spcode { get => _Spcode; set => _Spcode = value; }
        public string Hchk { get => _Hchk; set => _Hchk = value; }
        public string Notldrg { get => _Notldrg; set => _Notldrg = value; }
        public string Bigup { get => _Bigup; set => _Bigup = value; }
        public string Bohoon { get => _Bohoon; set => _Bohoon = value; }
        public string Jinchal { get => _Jinchal; set => _Jinchal = value; }
        /// <summary>
        /// Maxilto and the Childilto properties must stay decimal to match their backing fields;
        /// changing one type without the other will not compile.
        /// </summary>
        public decimal Maxilto { get => _Maxilto; set => _Maxilto = value; }
        public string Notjumsu { get => _Notjumsu; set => _Notjumsu = value; }
        public decimal Childilto1 { get => _Childilto1; set => _Childilto1 = value; }
        public decimal Childilto2 { get => _Childilto2; set => _Childilto2 = value; }
        public decimal Childilto3 { get => _Childilto3; set => _Childilto3 = value; }
        public decimal Childilto4 { get => _Childilto4; set => _Childilto4 = value; }
        public string Subchk { get => _Subchk; set => _Subchk = value; }
        public string Basis { get => _Basis; set => _Basis = value; }
        /// <summary>
        /// Etc1 to Etc25 are untyped string slots like the other text members, so nothing here
        /// limits what they may hold.
        /// </summary>
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Etc4 { get => _Etc4; set => _Etc4 = value; }
        public string Etc5 { get => _Etc5; set => _Etc5 = value; }
        public string Acctdept { get => _Acctdept; set => _Acctdept = value; }
        public string Acctmyung { get => _Acctmyung; set => _Acctmyung = value; }
        public string Etc6 { get => _Etc6; set => _Etc6 = value; }
        public string Etc7 { get => _Etc7; set => _Etc7 = value; }
        public string Etc8 { get => _Etc8; set => _Etc8 = value; }
        public string Etc9 { get => _Etc9; set => _Etc9 = value; }
        public string Etc10 { get => _Etc10; set => _Etc10 = value; }
        public string Etc11 { get => _Etc11; set => _Etc11 = value; }
        public string Etc12 { get => _Etc12; set => _Etc12 = value; }
        public string Etc13 { get => _Etc13; set => _Etc13 = value; }
        public string Etc14 { get => _Etc14; set => _Etc14 = value; }
        public string Etc15 { get => _Etc15; set => _Etc15 = value; }
        public string Etc16 { get => _Etc16; set => _Etc16 = value; }
        public string Etc17 { get => _Etc17; set => _Etc17 = value; }
        public string Etc18 { get => _Etc18; set => _Etc18 = value; }
        public string Etc19 { get => _Etc19; set => _Etc19 = value; }
        public string Etc20 { get => _Etc20; set => _Etc20 = value; }
        public string Notacting { get => _Notacting; set => _Notacting = value; }
        public string Etc21 { get => _Etc21; set => _Etc21 = value; }
        public string Etc22 { get => _Etc22; set => _Etc22 = value; }
        public string Etc23 { get => _Etc23; set => _Etc23 = value; }
        public string Etc24 { get => _Etc24; set => _Etc24 = value; }
        public string Etc25 { get => _Etc25; set => _Etc25 = value; }
        #endregion

        #region 표준 생성자
        /// <summary>
        /// Leaves all members at their defaults, strings null and decimals 0, for callers that
        /// assign properties one by one.
        /// </summary>
        public HysModel()
        {
        }
        /// <summary>
        /// Only this constructor takes data from a reader; the constructor itself neither calls
        /// Read nor disposes the reader, so the reader's position and lifetime stay with the
        /// caller.
        /// </summary>
        public HysModel(IDataReader dr)
        {
            // Passes this instance and the reader to the helper, which alone decides which
            // properties receive values; any property it does not set keeps its default of null or
            // 0.
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
    }
}
