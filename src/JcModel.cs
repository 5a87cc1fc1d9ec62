/*
 * Holds one record's values as a plain data object whose twenty-two private fields are each
 * exposed through a matching get/set property. A new instance is either left at default values by
 * the parameterless constructor or filled from an open data reader through the DataReaderEx
 * helper. Clone gives callers an independent copy they can edit without touching the original.
 */
using ConvenientLib.Common.Sqls;

using System.Data;

namespace lanviNix
{
    public class JcModel
    {
        #region Property

        /// <summary>
        /// Three fields are numeric (double here, int for _Dup, long for _Jydup) and start at zero;
        /// the other nineteen are strings and stay null until something assigns them.
        /// </summary>
        private double _Jrauto;
        private string _Saup;
        private string _Weibgu;
        private string _Chart;
        private string _Yuhyung;
        private string _Jinchal;
        private string _Dd;
        private string _Ymd;
        private int _Dup;
        private string _Chgubun;
        private string _Spgubun;
        private string _Spcode;

        private string _Yscode;
        private long _Jydup;
        private string _Chamgo;
        private string _Username;
        private string _Indate;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;



        #endregion

        #region Get;Set;

        /// <summary>
        /// Every accessor reads or writes its backing field directly, with no validation, trimming
        /// or conversion, so range and null checks fall to the callers.
        /// </summary>
        public double Jrauto
        {
            get { return _Jrauto; }
            set { _Jrauto = value; }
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
        public string Yuhyung
        {
            get { return _Yuhyung; }
            set { _Yuhyung = value; }
        }
        public string Jinchal
        {
            get { return _Jinchal; }
            set { _Jinchal = value; }
        }
        public string Dd
        {
            get { return _Dd; }
            set { _Dd = value; }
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
        public string Chgubun
        {
            get { return _Chgubun; }
            set { _Chgubun = value; }
        }
        public string Spgubun
        {
            get { return _Spgubun; }
            set { _Spgubun = value; }
        }
        public string Spcode
        {
            get { return _Spcode; }
            set { _Spcode = value; }
        }
        public string Yscode
        {
            get { return _Yscode; }
            set { _Yscode = value; }
        }
        public long Jydup
        {
            get { return _Jydup; }
            set { _Jydup = value; }
        }
        public string Chamgo
        {
            get { return _Chamgo; }
            set { _Chamgo = value; }
        }
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        public string Indate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }
        public string Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }
        public string Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }
        public string Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }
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

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves all fields at their defaults, so properties are set one by one afterwards.
        /// </summary>
        public JcModel() { }

        /// <summary>
        /// Filling the properties is left entirely to DataReaderEx.SetProperties, which receives
        /// this instance and the reader as given; the constructor itself neither advances nor
        /// closes the reader.
        /// </summary>
        public JcModel(IDataReader dr)
        {
            DataReaderEx.SetProperties<JcModel>(this, dr);
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// MemberwiseClone makes a shallow copy, but every field is either a value type or an
        /// immutable string, so changing a property on the copy never changes the original.
        /// </summary>
        public JcModel Clone()
        {
            return (JcModel)this.MemberwiseClone();
        }

        #endregion
    }
}
