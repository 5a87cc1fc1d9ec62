/*
 * Holds one record made up mostly of strings, plus four long identifiers, an int and a byte array,
 * each a plain field behind an unchecked get/set property. Its only constructor takes an
 * IDataReader and hands the instance to DataReaderEx.SetProperties, the single place values enter
 * during construction. After that, callers may overwrite any property freely. No property
 * validates, parses or derives anything, so values such as Ymd, Indate or Opdate keep whatever
 * string form they were given.
 */
namespace lanviNix
{
    public class BreportModel
    {
        /// <summary>
        /// Auto, Gdauto, Jrauto and Jyauto are long value types: if never assigned they read 0,
        /// which cannot be told apart from a real 0, whereas the string properties read null.
        /// </summary>
        private long _Auto;
        public long Auto
        {
            get { return _Auto; }
            set { _Auto = value; }
        }

        private long _Gdauto;
        public long Gdauto
        {
            get { return _Gdauto; }
            set { _Gdauto = value; }
        }

        private long _Jrauto;
        public long Jrauto
        {
            get { return _Jrauto; }
            set { _Jrauto = value; }
        }

        private long _Jyauto;
        public long Jyauto
        {
            get { return _Jyauto; }
            set { _Jyauto = value; }
        }

        private string _Num;
        public string Num
        {
            get { return _Num; }
            set { _Num = value; }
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

        private string _Yuhyung;
        public string Yuhyung
        {
            get { return _Yuhyung; }
            set { _Yuhyung = value; }
        }

        private string _Jinchal;
        public string Jinchal
        {
            get { return _Jinchal; }
            set { _Jinchal = value; }
        }

        private string _Ymd;
        public string Ymd
        {
            get { return _Ymd; }
            set { _Ymd = value; }
        }

        private string _Gubun;
        public string Gubun
        {
            get { return _Gubun; }
            set { _Gubun = value; }
        }

        private string _Sebugubun;
        public string Sebugubun
        {
            get { return _Sebugubun; }
            set { _Sebugubun = value; }
        }

        /// <summary>
        /// Dup is an int and likewise defaults to 0 rather than null.
        /// </summary>
        private int _Dup;
        public int Dup
        {
            get { return _Dup; }
            set { _Dup = value; }
        }

        private string _Yscode;
        public string Yscode
        {
            get { return _Yscode; }
            set { _Yscode = value; }
        }

        private string _Myung;
        public string Myung
        {
            get { return _Myung; }
            set { _Myung = value; }
        }

        private string _Suname;
        public string Suname
        {
            get { return _Suname; }
            set { _Suname = value; }
        }

        private string _Jumin;
        public string Jumin
        {
            get { return _Jumin; }
            set { _Jumin = value; }
        }

        private string _Tel;
        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }

        private string _Post;
        public string Post
        {
            get { return _Post; }
            set { _Post = value; }
        }

        private string _Juso;
        public string Juso
        {
            get { return _Juso; }
            set { _Juso = value; }
        }

        private string _Result;
        public string Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// Balhangymd, like Ymd, Indate and Opdate, is kept as plain text; ordering these with
        /// string comparison matches date order only if every value uses one fixed-width layout.
        /// </summary>
        private string _Balhangymd;
        public string Balhangymd
        {
            get { return _Balhangymd; }
            set { _Balhangymd = value; }
        }

        private string _Pandokjinchal;
        public string Pandokjinchal
        {
            get { return _Pandokjinchal; }
            set { _Pandokjinchal = value; }
        }

        private string _Meonheo;
        public string Meonheo
        {
            get { return _Meonheo; }
            set { _Meonheo = value; }
        }

        private string _Docname;
        public string Docname
        {
            get { return _Docname; }
            set { _Docname = value; }
        }

        private string _Username;
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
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

        private string _Dc;
        public string Dc
        {
            get { return _Dc; }
            set { _Dc = value; }
        }

        private string _Indate;
        public string Indate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }

        private string _Opdate;
        public string Opdate
        {
            get { return _Opdate; }
            set { _Opdate = value; }
        }

        private string _Opuser;
        public string Opuser
        {
            get { return _Opuser; }
            set { _Opuser = value; }
        }

        /// <summary>
        /// The byte array is stored and returned by reference: the setter keeps the caller's own
        /// array, and the getter hands back that same array. Editing its elements through either
        /// side therefore changes this model's contents, and replacing the data means assigning a
        /// new array.
        /// </summary>
        private byte[] _Opsign;
        public byte[] Opsign
        {
            get { return _Opsign; }
            set { _Opsign = value; }
        }

        private string _Opcert;
        public string Opcert
        {
            get { return _Opcert; }
            set { _Opcert = value; }
        }

        /// <summary>
        /// Rtf is held as an ordinary string, with no length or format check on what is assigned.
        /// </summary>
        private string _Rtf;
        public string Rtf
        {
            get { return _Rtf; }
            set { _Rtf = value; }
        }

        /// <summary>
        /// There is no parameterless constructor, so this type can only be created from a reader;
        /// any property that DataReaderEx.SetProperties does not assign from dr keeps its default
        /// of null or 0.
        /// </summary>
        public BreportModel(System.Data.IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }

}
