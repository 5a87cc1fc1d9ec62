/*
 * Carries one row of data as a mutable object: string codes and audit fields, an int Dup, and
 * double Su, Danga and Kumak values. An instance comes either from the empty constructor, after
 * which callers assign properties one by one, or from the IDataReader constructor, which hands the
 * work to DataReaderEx.SetProperties. Each property is a plain get/set over its own backing field,
 * so no value is validated, converted or linked to another, and the object holds no other state.
 */
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix {
    /// <summary>
    /// 진찰 치료계획 (버전 4.0)
    /// </summary>
    public class CjModel {


        #region Properties

        /// <summary>
        /// Yanghan, Ymd and Num, like every string here, are stored exactly as assigned, with no
        /// trimming, padding or format check, so a value read from the database keeps its original
        /// form and null is accepted.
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
        /// <summary>
        /// Dup is the only int property and stays 0 until assigned, so a model built with the empty
        /// constructor cannot be told apart by this value from one whose Dup was set to 0.
        /// </summary>
        private int _Dup;
        public int Dup {
            get { return _Dup; }
            set { _Dup = value; }
        }
        private string _Smcode;
        public string Smcode {
            get { return _Smcode; }
            set { _Smcode = value; }
        }
        private string _Smmyung;
        public string Smmyung {
            get { return _Smmyung; }
            set { _Smmyung = value; }
        }
        private string _Gubun;
        public string Gubun {
            get { return _Gubun; }
            set { _Gubun = value; }
        }
        private string _Danwigubun;
        public string Danwigubun {
            get { return _Danwigubun; }
            set { _Danwigubun = value; }
        }
        private string _Danwi;
        public string Danwi {
            get { return _Danwi; }
            set { _Danwi = value; }
        }
        private double _Su;
        public double Su {
            get { return _Su; }
            set { _Su = value; }
        }
        private double _Danga;
        public double Danga {
            get { return _Danga; }
            set { _Danga = value; }
        }
        /// <summary>
        /// Kumak is stored on its own: nothing in this class computes it from Su and Danga or
        /// checks it against them, so a caller who changes Su or Danga must update Kumak itself if
        /// the values have to agree.
        /// </summary>
        private double _Kumak;
        public double Kumak {
            get { return _Kumak; }
            set { _Kumak = value; }
        }
        private string _User;
        public string User {
            get { return _User; }
            set { _User = value; }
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
        /// <summary>
        /// Indate, Update and Dcdate are strings rather than DateTime, so sorting or comparing them
        /// depends on the text format they were stored in.
        /// </summary>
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
        #endregion

        #region Constructor
        /// <summary>
        /// 빈 객체생성
        /// </summary>
        public CjModel() {
        }

        /// <summary>
        /// Passes this instance and the reader to DataReaderEx.SetProperties; any property that
        /// call leaves untouched keeps its default, null for strings and 0 for Dup, Su, Danga and
        /// Kumak.
        /// </summary>
        public CjModel(IDataReader dr) {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
    }
}
