/*
 * Carries one row of data as plain string properties: codes, a Gmmyung text, a Dc value, and the
 * audit fields Inuser, Upuser, Dcuser, Indate, Update and Dcdate. Each property wraps its own
 * backing field with no validation. An instance is either built empty and filled through setters,
 * or built from an IDataReader through DataReaderEx.SetProperties.
 */
using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// CP 정보 (버전 4.0)
    /// </summary>
    public class CpModel {

        #region Properties

        /// <summary>
        /// Every property here is a string, so Ymd and the date fields are compared as text, and
        /// any empty or null value is accepted as it is.
        /// </summary>
        private string _Yanghan;
        public string Yanghan {
            get { return _Yanghan; }
            set { _Yanghan = value; }
        }
        private string _Ymd;
        public string Ymd {
            get { return _Ymd; }
            set { _Ymd = value; }
        }
        private string _Ibgubun;
        public string Ibgubun {
            get { return _Ibgubun; }
            set { _Ibgubun = value; }
        }
        private string _Num;
        public string Num {
            get { return _Num; }
            set { _Num = value; }
        }
        private string _Gmgubun;
        public string Gmgubun {
            get { return _Gmgubun; }
            set { _Gmgubun = value; }
        }
        private string _Gmcode;
        public string Gmcode {
            get { return _Gmcode; }
            set { _Gmcode = value; }
        }
        private string _Gmmyung;
        public string Gmmyung {
            get { return _Gmmyung; }
            set { _Gmmyung = value; }
        }
        private string _Dc;
        public string Dc {
            get { return _Dc; }
            set { _Dc = value; }
        }
        private string _Inuser;
        public string Inuser {
            get { return _Inuser; }
            set { _Inuser = value; }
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
        #endregion

        #region Constructor
        /// <summary>
        /// 빈 객체생성
        /// </summary>
        public CpModel() {
        }

        /// <summary>
        /// Passes this instance and the reader to DataReaderEx.SetProperties; any property that
        /// call leaves unset stays null, since this class has only string properties.
        /// </summary>
        public CpModel(IDataReader dr) {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
    }
}
