/*
 * Holds one record of string values plus a long, an int and a double, each a plain field behind an
 * unchecked get/set property. It can be built either empty or from an IDataReader. The System.Data
 * import supplies the IDataReader type for the second constructor, which delegates all population
 * to DataReaderEx.SetProperties.
 */
using System.Data;

namespace lanviNix
{
    public class BrsmslistModel
    {
        private long _Auto;
        public long Auto
        {
            get { return _Auto; }
            set { _Auto = value; }
        }

        private string _Saup;
        public string Saup
        {
            get { return _Saup; }
            set { _Saup = value; }
        }

        private string _Jogun;
        public string Jogun
        {
            get { return _Jogun; }
            set { _Jogun = value; }
        }

        private string _Jogun1;
        public string Jogun1
        {
            get { return _Jogun1; }
            set { _Jogun1 = value; }
        }

        /// <summary>
        /// Num is a double, so whole numbers are exact only up to 2^53 and fractional values are
        /// subject to binary rounding; it reads 0 when unset.
        /// </summary>
        private double _Num;
        public double Num
        {
            get { return _Num; }
            set { _Num = value; }
        }

        private string _Sendymd;
        public string Sendymd
        {
            get { return _Sendymd; }
            set { _Sendymd = value; }
        }

        private string _Reserve;
        public string Reserve
        {
            get { return _Reserve; }
            set { _Reserve = value; }
        }

        private string _Chart;
        public string Chart
        {
            get { return _Chart; }
            set { _Chart = value; }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Hptel;
        public string Hptel
        {
            get { return _Hptel; }
            set { _Hptel = value; }
        }

        /// <summary>
        /// Dup is an int that defaults to 0, and Auto above is a long that also defaults to 0,
        /// while every string property starts as null.
        /// </summary>
        private int _Dup;
        public int Dup
        {
            get { return _Dup; }
            set { _Dup = value; }
        }

        private string _Msg;
        public string Msg
        {
            get { return _Msg; }
            set { _Msg = value; }
        }

        private string _Regymd;
        public string Regymd
        {
            get { return _Regymd; }
            set { _Regymd = value; }
        }

        private string _Sender;
        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }

        private string _Sendtel;
        public string Sendtel
        {
            get { return _Sendtel; }
            set { _Sendtel = value; }
        }

        private string _Click;
        public string Click
        {
            get { return _Click; }
            set { _Click = value; }
        }

        private string _Center;
        public string Center
        {
            get { return _Center; }
            set { _Center = value; }
        }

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

        /// <summary>
        /// The parameterless constructor leaves every field at its default, so callers can build a
        /// record by assigning properties one at a time.
        /// </summary>
        public BrsmslistModel()
        {
        }

        /// <summary>
        /// With a reader, values come only from what DataReaderEx.SetProperties assigns from dr;
        /// any field it skips stays at null or 0.
        /// </summary>
        public BrsmslistModel(IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }
}
