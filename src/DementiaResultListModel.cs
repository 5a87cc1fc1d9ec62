/*
 * Carries one record's values as plain get/set properties, filled from a data reader through its
 * only constructor. The constructor passes itself and the reader's current record to
 * DataReaderEx.SetProperties, which sets the properties, so the class has no mapping code of its
 * own. No parameterless constructor is declared, so an instance can only be built from a reader.
 * Apart from three long keys and three byte-array properties, every value is kept as a string, so
 * nothing here parses or checks dates, scores or flags.
 */
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    /// <summary>
    /// 치매검사 결과 리스트 모델
    /// </summary>
    public class DementiaResultListModel
    {
        #region [속성]

        /// <summary>
        /// Auto, Itauto and Jrauto are the only 64-bit integer properties, and they read as 0 until
        /// set.
        /// </summary>
        private long _Auto;
        public long Auto
        {
            get { return _Auto; }
            set { _Auto = value; }
        }

        private long _Itauto;
        public long Itauto
        {
            get { return _Itauto; }
            set { _Itauto = value; }
        }

        private long _Jrauto;
        public long Jrauto
        {
            get { return _Jrauto; }
            set { _Jrauto = value; }
        }

        /// <summary>
        /// Check and the other string properties read as null until set; no empty-string defaults
        /// are applied.
        /// </summary>
        private string _Check;
        public string Check
        {
            get { return _Check; }
            set { _Check = value; }
        }

        private string _Saup;
        public string Saup
        {
            get { return _Saup; }
            set { _Saup = value; }
        }

        private string _Weibgu;
        public string Weibgu
        {
            get { return _Weibgu; }
            set { _Weibgu = value; }
        }

        private string _Chart;
        public string Chart
        {
            get { return _Chart; }
            set { _Chart = value; }
        }

        /// <summary>
        /// Ibymd, Symd and Eymd are raw strings; nothing here checks their format, so comparing
        /// them is plain text comparison unless a caller parses them.
        /// </summary>
        private string _Ibymd;
        public string Ibymd
        {
            get { return _Ibymd; }
            set { _Ibymd = value; }
        }

        private string _Symd;
        public string Symd
        {
            get { return _Symd; }
            set { _Symd = value; }
        }

        private string _Eymd;
        public string Eymd
        {
            get { return _Eymd; }
            set { _Eymd = value; }
        }

        private string _Suname;
        public string Suname
        {
            get { return _Suname; }
            set { _Suname = value; }
        }

        private string _Sex;
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        private string _Age;
        public string Age
        {
            get { return _Age; }
            set { _Age = value; }
        }

        private string _Bscode;
        public string Bscode
        {
            get { return _Bscode; }
            set { _Bscode = value; }
        }

        /// <summary>
        /// Mmse, Cdr and Gds are stored as strings, so a caller that needs a numeric comparison
        /// must convert them first, and a non-numeric value is accepted here unchanged.
        /// </summary>
        private string _Mmse;
        public string Mmse
        {
            get { return _Mmse; }
            set { _Mmse = value; }
        }

        private string _Cdr;
        public string Cdr
        {
            get { return _Cdr; }
            set { _Cdr = value; }
        }

        private string _Gds;
        public string Gds
        {
            get { return _Gds; }
            set { _Gds = value; }
        }

        private string _Nurse;
        public string Nurse
        {
            get { return _Nurse; }
            set { _Nurse = value; }
        }

        private string _Dc;
        public string Dc
        {
            get { return _Dc; }
            set { _Dc = value; }
        }

        /// <summary>
        /// The In, Up and Dc prefixes form three parallel sets of fields, each with a date, a user,
        /// a byte-array sign and a cert string.
        /// </summary>
        private string _Indate;
        public string Indate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }

        private string _Update;
        public string Update
        {
            get { return _Update; }
            set { _Update = value; }
        }

        private string _Dcdate;
        public string Dcdate
        {
            get { return _Dcdate; }
            set { _Dcdate = value; }
        }

        private string _Inuser;
        public string Inuser
        {
            get { return _Inuser; }
            set { _Inuser = value; }
        }

        private string _Upuser;
        public string Upuser
        {
            get { return _Upuser; }
            set { _Upuser = value; }
        }

        private string _Dcuser;
        public string Dcuser
        {
            get { return _Dcuser; }
            set { _Dcuser = value; }
        }

        /// <summary>
        /// The getter returns the same array reference it holds, so a caller that changes the
        /// array's bytes also changes this model's value; the same holds for Upsign and Dcsign.
        /// </summary>
        private byte[] _Insign;
        public byte[] Insign
        {
            get { return _Insign; }
            set { _Insign = value; }
        }

        private byte[] _Upsign;
        public byte[] Upsign
        {
            get { return _Upsign; }
            set { _Upsign = value; }
        }

        private byte[] _Dcsign;
        public byte[] Dcsign
        {
            get { return _Dcsign; }
            set { _Dcsign = value; }
        }

        private string _Incert;
        public string Incert
        {
            get { return _Incert; }
            set { _Incert = value; }
        }

        private string _Upcert;
        public string Upcert
        {
            get { return _Upcert; }
            set { _Upcert = value; }
        }

        private string _Dccert;
        public string Dccert
        {
            get { return _Dccert; }
            set { _Dccert = value; }
        }

        /// <summary>
        /// Etc1 to Etc5 are untyped string slots that this class neither fills nor checks.
        /// </summary>
        private string _Etc1;
        public string Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }

        private string _Etc2;
        public string Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }

        private string _Etc3;
        public string Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }

        private string _Etc4;
        public string Etc4
        {
            get { return _Etc4; }
            set { _Etc4 = value; }
        }

        private string _Etc5;
        public string Etc5
        {
            get { return _Etc5; }
            set { _Etc5 = value; }
        }

        #endregion

        #region [생성자]

        /// <summary>
        /// The reader must already be on a row, meaning Read has returned true, as in the GetList
        /// loops; the cast to IDataRecord always succeeds because IDataReader extends that
        /// interface.
        /// </summary>
        public DementiaResultListModel(IDataReader dr)
        {
            DataReaderEx.SetProperties<DementiaResultListModel>(this, (IDataRecord)dr);
        }

        #endregion
    }
}
