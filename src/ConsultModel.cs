/*
 * Carries one row of data as a mutable object: an Int64 Auto, many string fields, three byte
 * arrays (Insign, Upsign and Dcsign) and the strings Incert, Upcert and Dccert. An instance is
 * either created empty and filled through setters, or created from an IDataReader through
 * DataReaderEx.SetProperties. Each property is a plain get/set over its own backing field, with no
 * validation and no dependency between properties.
 */
using System;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix {
    /// <summary>
    /// 진료의뢰 (버전 4.0)
    /// </summary>
    public class ConsultModel {


        #region Properties

        /// <summary>
        /// Auto is Int64 and defaults to 0, so a model that was never loaded or assigned reports
        /// Auto 0, and that case cannot be told apart from a stored 0 through this property alone.
        /// </summary>
        private Int64 _Auto;
        public Int64 Auto {
            get { return _Auto; }
            set { _Auto = value; }
        }
        private string _Saup;
        public string Saup {
            get { return _Saup; }
            set { _Saup = value; }
        }
        private string _Weibgu;
        public string Weibgu {
            get { return _Weibgu; }
            set { _Weibgu = value; }
        }
        private string _Chart;
        public string Chart {
            get { return _Chart; }
            set { _Chart = value; }
        }
        private string _Toyuhyung;
        public string Toyuhyung {
            get { return _Toyuhyung; }
            set { _Toyuhyung = value; }
        }
        /// <summary>
        /// Ibymd, Ymd and Endymd are strings, so any date comparison or ordering depends on their
        /// stored text; the class neither parses nor checks them, and null or empty values are
        /// accepted.
        /// </summary>
        private string _Ibymd;
        public string Ibymd {
            get { return _Ibymd; }
            set { _Ibymd = value; }
        }
        private string _Ymd;
        public string Ymd {
            get { return _Ymd; }
            set { _Ymd = value; }
        }
        private string _Tojinchal;
        public string Tojinchal {
            get { return _Tojinchal; }
            set { _Tojinchal = value; }
        }
        private string _Fromjinchal;
        public string Fromjinchal {
            get { return _Fromjinchal; }
            set { _Fromjinchal = value; }
        }
        private string _Fromyuhyung;
        public string Fromyuhyung {
            get { return _Fromyuhyung; }
            set { _Fromyuhyung = value; }
        }
        private string _Endymd;
        public string Endymd {
            get { return _Endymd; }
            set { _Endymd = value; }
        }
        private string _Gubun;
        public string Gubun {
            get { return _Gubun; }
            set { _Gubun = value; }
        }
        private string _Suname;
        public string Suname {
            get { return _Suname; }
            set { _Suname = value; }
        }
        private string _Sex;
        public string Sex {
            get { return _Sex; }
            set { _Sex = value; }
        }
        /// <summary>
        /// Nai is a string rather than a number, so arithmetic on it requires the caller to parse
        /// it and to handle values that do not parse.
        /// </summary>
        private string _Nai;
        public string Nai {
            get { return _Nai; }
            set { _Nai = value; }
        }
        private string _Bscode;
        public string Bscode {
            get { return _Bscode; }
            set { _Bscode = value; }
        }
        private string _Kwamok;
        public string Kwamok {
            get { return _Kwamok; }
            set { _Kwamok = value; }
        }
        private string _Request;
        public string Request {
            get { return _Request; }
            set { _Request = value; }
        }
        private string _Consult;
        public string Consult {
            get { return _Consult; }
            set { _Consult = value; }
        }
        private string _Username;
        public string Username {
            get { return _Username; }
            set { _Username = value; }
        }
        private string _Etc1;
        public string Etc1 {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }
        private string _Etc2;
        public string Etc2 {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }
        private string _Etc3;
        public string Etc3 {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }
        /// <summary>
        /// Status, End and Dc are independent strings; nothing here keeps them consistent with each
        /// other or with Endymd and Dcdate, so any such rule must be applied by the code that sets
        /// them.
        /// </summary>
        private string _Status;
        public string Status {
            get { return _Status; }
            set { _Status = value; }
        }
        private string _End;
        public string End {
            get { return _End; }
            set { _End = value; }
        }
        private string _Dc;
        public string Dc {
            get { return _Dc; }
            set { _Dc = value; }
        }
        private string _Indate;
        public string Indate {
            get { return _Indate; }
            set { _Indate = value; }
        }
        private string _Update;
        public string Update {
            get { return _Update; }
            set { _Update = value; }
        }
        private string _Dcdate;
        public string Dcdate {
            get { return _Dcdate; }
            set { _Dcdate = value; }
        }
        private string _Upuser;
        public string Upuser {
            get { return _Upuser; }
            set { _Upuser = value; }
        }
        private string _Dcuser;
        public string Dcuser {
            get { return _Dcuser; }
            set { _Dcuser = value; }
        }
        /// <summary>
        /// Insign stores and returns the array reference itself, not a copy, so changing the bytes
        /// of an array passed to or obtained from this property also changes the model's contents;
        /// the same holds for Upsign and Dcsign.
        /// </summary>
        private byte[] _Insign;
        public byte[] Insign {
            get { return _Insign; }
            set { _Insign = value; }
        }
        private byte[] _Upsign;
        public byte[] Upsign {
            get { return _Upsign; }
            set { _Upsign = value; }
        }
        private byte[] _Dcsign;
        public byte[] Dcsign {
            get { return _Dcsign; }
            set { _Dcsign = value; }
        }
        /// <summary>
        /// Incert, Upcert and Dccert are strings stored apart from the Insign, Upsign and Dcsign
        /// arrays; the class neither links them nor checks them against each other.
        /// </summary>
        private string _Incert;
        public string Incert {
            get { return _Incert; }
            set { _Incert = value; }
        }
        private string _Upcert;
        public string Upcert {
            get { return _Upcert; }
            set { _Upcert = value; }
        }
        private string _Dccert;
        public string Dccert {
            get { return _Dccert; }
            set { _Dccert = value; }
        }
        private string _Etc4;
        public string Etc4 {
            get { return _Etc4; }
            set { _Etc4 = value; }
        }
        private string _Etc5;
        public string Etc5 {
            get { return _Etc5; }
            set { _Etc5 = value; }
        }
        /// <summary>
        /// Etc6 through Etc10 behave exactly like Etc1 through Etc5: they are plain strings that
        /// stay null until assigned.
        /// </summary>
        private string _Etc6;
        public string Etc6
        {
            get { return _Etc6; }
            set { _Etc6 = value; }
        }
        private string _Etc7;
        public string Etc7
        {
            get { return _Etc7; }
            set { _Etc7 = value; }
        }
        private string _Etc8;
        public string Etc8
        {
            get { return _Etc8; }
            set { _Etc8 = value; }
        }
        private string _Etc9;
        public string Etc9
        {
            get { return _Etc9; }
            set { _Etc9 = value; }
        }
        private string _Etc10;
        public string Etc10
        {
            get { return _Etc10; }
            set { _Etc10 = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// 빈 객체생성
        /// </summary>
        public ConsultModel() {
        }

        /// <summary>
        /// Passes this instance and the reader to DataReaderEx.SetProperties; whatever that call
        /// leaves unset keeps its default, null for strings and byte arrays and 0 for Auto.
        /// </summary>
        public ConsultModel(IDataReader dr) {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
    }
}
