/*
 * Holds one row of a therapy record as plain data: every property is a get/set pass-through to its
 * private field, with no validation, conversion or change notification. An instance is either
 * built empty and filled by the caller, or built from a data reader, in which case filling the
 * properties is left entirely to DataReaderEx.SetProperties. Nothing here links one property to
 * another, so any consistency between related values is up to whoever sets them, such as matching
 * byte array and string pairs or matching plain and rich-text content.
 */
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class PsySingleTherapyModel
    {
        #region 생성자
        /// <summary>
        /// Leaves every field at its language default: the double and int values start at 0, and
        /// the string and byte array values start as null. An unfilled instance therefore reads 0
        /// or null, not empty text.
        /// </summary>
        public PsySingleTherapyModel()
        {
        }

        /// <summary>
        /// Nothing in this constructor advances or closes the reader. Which row is used, and how
        /// columns are matched to property names, is decided inside DataReaderEx.SetProperties.
        /// </summary>
        public PsySingleTherapyModel(System.Data.IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
        #region 속성
        /// <summary>
        /// Auto, Pgauto and Jyauto are the only double fields. An unloaded instance also holds 0 in
        /// each, so a 0 cannot by itself tell "never set" from a stored zero.
        /// </summary>
        private double _Auto;
        private double _Pgauto;
        private string _Gubun;
        private string _Cancel;
        private string _Saup;
        private string _Weibgu;
        private string _Chart;
        private string _Jinchal;
        /// <summary>
        /// Ymd, Ibymd, Indate, Update, Cadate and Docdate are all plain strings. This class parses
        /// none of them, so any format rule is kept by whoever writes them.
        /// </summary>
        private string _Ymd;
        /// <summary>
        /// Dup and Age are the only int fields, and like the doubles they default to 0. An Age of 0
        /// may therefore mean either unset or a stored zero.
        /// </summary>
        private int _Dup;
        /// <summary>
        /// Stime and Etime are independent strings; nothing here compares them or requires either
        /// to be set.
        /// </summary>
        private string _Stime;
        private string _Etime;
        private string _Suname;
        private string _Ibymd;
        private string _Sex;
        private int _Age;
        private string _Bscode;
        private string _Groupindex;
        private string _Group;
        private string _Groupname;
        private string _Program;
        private string _Theme;
        /// <summary>
        /// Content and Contentrtf are stored separately, and setting one leaves the other
        /// unchanged. A caller that edits one must update the other itself if both are to match.
        /// </summary>
        private string _Content;
        private string _Contentrtf;
        private string _Yscode;
        private string _Ysmyung;
        private double _Jyauto;
        private string _Indate;
        private string _Username;
        private string _Update;
        private string _Updateuser;
        private string _Cadate;
        private string _Canceluser;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;
        private string _Docdate;
        private string _Docuser;
        /// <summary>
        /// These four byte arrays are the only non-scalar values. The properties pass the array
        /// reference in and out as is, so changing the contents of a returned array changes this
        /// model's data too; an array that was never set is null.
        /// </summary>
        private byte[] _Insign;
        private byte[] _Docsign;
        private byte[] _Upsign;
        private byte[] _Dcsign;
        /// <summary>
        /// Each of these four strings shares its prefix with one of the byte array fields above
        /// (Incert with Insign, Doccert with Docsign, Upcert with Upsign, Dccert with Dcsign). The
        /// class stores each one on its own and never checks a pair against each other.
        /// </summary>
        private string _Incert;
        private string _Doccert;
        private string _Upcert;
        private string _Dccert;
        private string _Etc6;
        private string _Etc7;
        private string _Etc8;
        private string _Etc9;
        private string _Etc10;

        public double Auto
        {
            get { return _Auto; }
            set { _Auto = value; }
        }
        /// <summary>
        /// 개인치료 환자자동인덱스
        /// </summary>
        public double Pgauto
        {
            get { return _Pgauto; }
            set { _Pgauto = value; }
        }
        public string Gubun
        {
            get { return _Gubun; }
            set { _Gubun = value; }
        }
        public string Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
        public string Saup
        {
            get { return _Saup; }
            set { _Saup = value; }
        }
        public string Weibgu
        {
            get { return _Weibgu; }
            set { _Weibgu = value; }
        }
        public string Chart
        {
            get { return _Chart; }
            set { _Chart = value; }
        }
        public string Jinchal
        {
            get { return _Jinchal; }
            set { _Jinchal = value; }
        }
        public string Ymd
        {
            get { return _Ymd; }
            set { _Ymd = value; }
        }
        public int Dup
        {
            get { return _Dup; }
            set { _Dup = value; }
        }
        public string Stime
        {
            get { return _Stime; }
            set { _Stime = value; }
        }
        public string Etime
        {
            get { return _Etime; }
            set { _Etime = value; }
        }
        public string Suname
        {
            get { return _Suname; }
            set { _Suname = value; }
        }
        public string Ibymd
        {
            get { return _Ibymd; }
            set { _Ibymd = value; }
        }
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }
        /// <summary>
        /// The setter accepts any int, negatives included; no range is enforced here.
        /// </summary>
        public int Age
        {
            get { return _Age; }
            set { _Age = value; }
        }
        public string Bscode
        {
            get { return _Bscode; }
            set { _Bscode = value; }
        }
        /// <summary>
        /// PsyAleaderMaster.PAL_GroupIndex 원내/외 구분
        /// </summary>
        public string Groupindex
        {
            get { return _Groupindex; }
            set { _Groupindex = value; }
        }
        public string Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        public string Groupname
        {
            get { return _Groupname; }
            set { _Groupname = value; }
        }
        public string Program
        {
            get { return _Program; }
            set { _Program = value; }
        }
        public string Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        public string Contentrtf
        {
            get { return _Contentrtf; }
            set { _Contentrtf = value; }
        }
        public string Yscode
        {
            get { return _Yscode; }
            set { _Yscode = value; }
        }
        public string Ysmyung
        {
            get { return _Ysmyung; }
            set { _Ysmyung = value; }
        }
        public double Jyauto
        {
            get { return _Jyauto; }
            set { _Jyauto = value; }
        }
        public string Indate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        public string Update
        {
            get { return _Update; }
            set { _Update = value; }
        }
        public string Updateuser
        {
            get { return _Updateuser; }
            set { _Updateuser = value; }
        }
        public string Cadate
        {
            get { return _Cadate; }
            set { _Cadate = value; }
        }
        public string Canceluser
        {
            get { return _Canceluser; }
            set { _Canceluser = value; }
        }
        /// <summary>
        /// 공동/개인구분
        /// </summary>
        public string Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }
        /// <summary>
        /// 코드이름
        /// </summary>
        public string Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }
        /// <summary>
        /// 코드번호
        /// </summary>
        public string Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }
        /// <summary>
        /// 치료사이름
        /// </summary>
        public string Etc4
        {
            get { return _Etc4; }
            set { _Etc4 = value; }
        }
        public string Etc5
        {
            get { return _Etc5; }
            set { _Etc5 = value; }
        }
        public string Docdate
        {
            get { return _Docdate; }
            set { _Docdate = value; }
        }
        public string Docuser
        {
            get { return _Docuser; }
            set { _Docuser = value; }
        }
        /// <summary>
        /// Returns null until set, so code reading the bytes must check for null before using
        /// Length.
        /// </summary>
        public byte[] Insign
        {
            get { return _Insign; }
            set { _Insign = value; }
        }
        public byte[] Docsign
        {
            get { return _Docsign; }
            set { _Docsign = value; }
        }
        public byte[] Upsign
        {
            get { return _Upsign; }
            set { _Upsign = value; }
        }
        public byte[] Dcsign
        {
            get { return _Dcsign; }
            set { _Dcsign = value; }
        }
        public string Incert
        {
            get { return _Incert; }
            set { _Incert = value; }
        }
        public string Doccert
        {
            get { return _Doccert; }
            set { _Doccert = value; }
        }
        public string Upcert
        {
            get { return _Upcert; }
            set { _Upcert = value; }
        }
        public string Dccert
        {
            get { return _Dccert; }
            set { _Dccert = value; }
        }
        /// <summary>
        /// 시작시간 서버시간
        /// </summary>
        public string Etc6
        {
            get { return _Etc6; }
            set { _Etc6 = value; }
        }
        public string Etc7
        {
            get { return _Etc7; }
            set { _Etc7 = value; }
        }
        public string Etc8
        {
            get { return _Etc8; }
            set { _Etc8 = value; }
        }
        public string Etc9
        {
            get { return _Etc9; }
            set { _Etc9 = value; }
        }
        public string Etc10
        {
            get { return _Etc10; }
            set { _Etc10 = value; }
        }
        #endregion
    }
}
