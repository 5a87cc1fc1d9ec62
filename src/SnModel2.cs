/*
 * Holds one record's values as a flat, mutable set of public properties, each backed by its own
 * private field. Every getter returns its field unchanged and every setter stores the given value
 * unchanged, so no property validates, converts, computes from or updates any other. Values use
 * three storage types: string for most text, double for numeric values, and long for the two
 * whole-number fields Auto and Jauto. Callers fill an instance one property at a time and read it
 * back, and nothing in the class requires any order of calls.
 */
namespace lanviNix
{
    /// <summary>
    /// The class declares no constructor, so only the implicit parameterless one exists, and a new
    /// instance starts with every string property null, every double property 0.0 and each long
    /// property 0. The class is not partial and overrides neither Equals nor GetHashCode, so two
    /// instances compare equal only when they are the same object, even if every property holds the
    /// same value.
    /// </summary>
    public class SnModel2
    {
        /// <summary>
        /// _Saup, like every other private field here, is read and written only by its own
        /// property, so that property is the one place its value changes.
        /// </summary>
        private string _Saup;
        public string Saup
        {
            get
            {
                return _Saup;
            }
            set
            {
                _Saup = value;
            }
        }
        private string _Weibgu;
        public string Weibgu
        {
            get
            {
                return _Weibgu;
            }
            set
            {
                _Weibgu = value;
            }
        }
        /// <summary>
        /// Ymd is stored as free text: any string, including null or an empty one, is accepted as
        /// given, and no format is checked or parsed. The same holds for the other string
        /// properties, such as Hbymd, Fymd, Lymd, Jymd, Pymd and Time.
        /// </summary>
        private string _Ymd;
        public string Ymd
        {
            get
            {
                return _Ymd;
            }
            set
            {
                _Ymd = value;
            }
        }
        /// <summary>
        /// Number is a double rather than an integer type, so it can hold fractions and is subject
        /// to binary floating-point rounding; for example, assigning 0.1 + 0.2 here reads back as
        /// 0.30000000000000004, not 0.3.
        /// </summary>
        private double _Number;
        public double Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }
        private string _Chart;
        public string Chart
        {
            get
            {
                return _Chart;
            }
            set
            {
                _Chart = value;
            }
        }
        private string _Yuhyung;
        public string Yuhyung
        {
            get
            {
                return _Yuhyung;
            }
            set
            {
                _Yuhyung = value;
            }
        }
        private string _Sunapgu;
        public string Sunapgu
        {
            get
            {
                return _Sunapgu;
            }
            set
            {
                _Sunapgu = value;
            }
        }
        private string _Magamgu;
        public string Magamgu
        {
            get
            {
                return _Magamgu;
            }
            set
            {
                _Magamgu = value;
            }
        }
        private string _Jinchal;
        public string Jinchal
        {
            get
            {
                return _Jinchal;
            }
            set
            {
                _Jinchal = value;
            }
        }
        /// <summary>
        /// Cash, Card and the other double properties are independent of each other: setting one
        /// never recalculates another, so any totals among them must be kept consistent by the code
        /// that assigns them.
        /// </summary>
        private double _Cash;
        public double Cash
        {
            get
            {
                return _Cash;
            }
            set
            {
                _Cash = value;
            }
        }
        private double _Card;
        public double Card
        {
            get
            {
                return _Card;
            }
            set
            {
                _Card = value;
            }
        }
        private double _Misukumak;
        public double Misukumak
        {
            get
            {
                return _Misukumak;
            }
            set
            {
                _Misukumak = value;
            }
        }
        private string _Misusayu;
        public string Misusayu
        {
            get
            {
                return _Misusayu;
            }
            set
            {
                _Misusayu = value;
            }
        }
        private double _Dckumak;
        public double Dckumak
        {
            get
            {
                return _Dckumak;
            }
            set
            {
                _Dckumak = value;
            }
        }
        private string _Dcsayu;
        public string Dcsayu
        {
            get
            {
                return _Dcsayu;
            }
            set
            {
                _Dcsayu = value;
            }
        }
        private string _Hbymd;
        public string Hbymd
        {
            get
            {
                return _Hbymd;
            }
            set
            {
                _Hbymd = value;
            }
        }
        private double _Hbkumak;
        public double Hbkumak
        {
            get
            {
                return _Hbkumak;
            }
            set
            {
                _Hbkumak = value;
            }
        }
        private string _Hbsayu;
        public string Hbsayu
        {
            get
            {
                return _Hbsayu;
            }
            set
            {
                _Hbsayu = value;
            }
        }
        private string _Fymd;
        public string Fymd
        {
            get
            {
                return _Fymd;
            }
            set
            {
                _Fymd = value;
            }
        }
        private string _Lymd;
        public string Lymd
        {
            get
            {
                return _Lymd;
            }
            set
            {
                _Lymd = value;
            }
        }
        private double _Wonsunapkumak;
        public double Wonsunapkumak
        {
            get
            {
                return _Wonsunapkumak;
            }
            set
            {
                _Wonsunapkumak = value;
            }
        }
        /// <summary>
        /// Misutot is not derived from Misukumak or any other property; it holds only the value
        /// last assigned to it.
        /// </summary>
        private double _Misutot;
        public double Misutot
        {
            get
            {
                return _Misutot;
            }
            set
            {
                _Misutot = value;
            }
        }
        private string _Time;
        public string Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
            }
        }
        /// <summary>
        /// Chongkumak, Chungkumak, Boninkumak and Bigupkumak are four separate stored values, and
        /// the class enforces no sum or relation among them.
        /// </summary>
        private double _Chongkumak;
        public double Chongkumak
        {
            get
            {
                return _Chongkumak;
            }
            set
            {
                _Chongkumak = value;
            }
        }
        private double _Chungkumak;
        public double Chungkumak
        {
            get
            {
                return _Chungkumak;
            }
            set
            {
                _Chungkumak = value;
            }
        }
        private double _Boninkumak;
        public double Boninkumak
        {
            get
            {
                return _Boninkumak;
            }
            set
            {
                _Boninkumak = value;
            }
        }
        private double _Bigupkumak;
        public double Bigupkumak
        {
            get
            {
                return _Bigupkumak;
            }
            set
            {
                _Bigupkumak = value;
            }
        }
        private string _Memoment;
        public string Memoment
        {
            get
            {
                return _Memoment;
            }
            set
            {
                _Memoment = value;
            }
        }
        private string _Username;
        public string Username
        {
            get
            {
                return _Username;
            }
            set
            {
                _Username = value;
            }
        }
        private double _Cashyongkumak;
        public double Cashyongkumak
        {
            get
            {
                return _Cashyongkumak;
            }
            set
            {
                _Cashyongkumak = value;
            }
        }
        private string _Cashyonggubun;
        public string Cashyonggubun
        {
            get
            {
                return _Cashyonggubun;
            }
            set
            {
                _Cashyonggubun = value;
            }
        }
        /// <summary>
        /// Sinbunnum is stored as a string, as is Cashyongnum below, so leading zeros and non-digit
        /// characters are kept exactly as given and no numeric parsing happens on get or set.
        /// </summary>
        private string _Sinbunnum;
        public string Sinbunnum
        {
            get
            {
                return _Sinbunnum;
            }
            set
            {
                _Sinbunnum = value;
            }
        }
        private string _Cashyongnum;
        public string Cashyongnum
        {
            get
            {
                return _Cashyongnum;
            }
            set
            {
                _Cashyongnum = value;
            }
        }
        private double _Jangkumak;
        public double Jangkumak
        {
            get
            {
                return _Jangkumak;
            }
            set
            {
                _Jangkumak = value;
            }
        }
        private double _Daebulkumak;
        public double Daebulkumak
        {
            get
            {
                return _Daebulkumak;
            }
            set
            {
                _Daebulkumak = value;
            }
        }
        private double _Sanghankumak;
        public double Sanghankumak
        {
            get
            {
                return _Sanghankumak;
            }
            set
            {
                _Sanghankumak = value;
            }
        }
        private double _All100;
        public double All100
        {
            get
            {
                return _All100;
            }
            set
            {
                _All100 = value;
            }
        }
        private double _Chong;
        public double Chong
        {
            get
            {
                return _Chong;
            }
            set
            {
                _Chong = value;
            }
        }
        private double _Bchung;
        public double Bchung
        {
            get
            {
                return _Bchung;
            }
            set
            {
                _Bchung = value;
            }
        }
        private double _Achong;
        public double Achong
        {
            get
            {
                return _Achong;
            }
            set
            {
                _Achong = value;
            }
        }
        private double _Bchong;
        public double Bchong
        {
            get
            {
                return _Bchong;
            }
            set
            {
                _Bchong = value;
            }
        }
        /// <summary>
        /// Auto is a 64-bit signed long, so it holds whole numbers from -9223372036854775808 to
        /// 9223372036854775807 and, unlike the double properties, cannot carry a fraction; it reads
        /// 0 until assigned.
        /// </summary>
        private long _Auto;
        public long Auto
        {
            get
            {
                return _Auto;
            }
            set
            {
                _Auto = value;
            }
        }
        private string _Jymd;
        public string Jymd
        {
            get
            {
                return _Jymd;
            }
            set
            {
                _Jymd = value;
            }
        }
        /// <summary>
        /// Jauto is the second long property and is not linked to Auto, so assigning one leaves the
        /// other unchanged.
        /// </summary>
        private long _Jauto;
        public long Jauto
        {
            get
            {
                return _Jauto;
            }
            set
            {
                _Jauto = value;
            }
        }
        private string _Chamgo;
        public string Chamgo
        {
            get
            {
                return _Chamgo;
            }
            set
            {
                _Chamgo = value;
            }
        }
        /// <summary>
        /// Prevchong begins a run of Prev-prefixed doubles whose names match properties declared
        /// above, such as Chong and Chung. The class copies nothing between them, so each Prev
        /// value changes only when it is assigned directly.
        /// </summary>
        private double _Prevchong;
        public double Prevchong
        {
            get
            {
                return _Prevchong;
            }
            set
            {
                _Prevchong = value;
            }
        }
        private double _Prevchung;
        public double Prevchung
        {
            get
            {
                return _Prevchung;
            }
            set
            {
                _Prevchung = value;
            }
        }
        private double _Prevbon;
        public double Prevbon
        {
            get
            {
                return _Prevbon;
            }
            set
            {
                _Prevbon = value;
            }
        }
        private double _Prevbigup;
        public double Prevbigup
        {
            get
            {
                return _Prevbigup;
            }
            set
            {
                _Prevbigup = value;
            }
        }
        private double _Prevjang;
        public double Prevjang
        {
            get
            {
                return _Prevjang;
            }
            set
            {
                _Prevjang = value;
            }
        }
        private double _Prevdaebul;
        public double Prevdaebul
        {
            get
            {
                return _Prevdaebul;
            }
            set
            {
                _Prevdaebul = value;
            }
        }
        private double _Prevsang;
        public double Prevsang
        {
            get
            {
                return _Prevsang;
            }
            set
            {
                _Prevsang = value;
            }
        }
        private double _Prevall100;
        public double Prevall100
        {
            get
            {
                return _Prevall100;
            }
            set
            {
                _Prevall100 = value;
            }
        }
        private double _Prevallchong;
        public double Prevallchong
        {
            get
            {
                return _Prevallchong;
            }
            set
            {
                _Prevallchong = value;
            }
        }
        private double _Prevbchung;
        public double Prevbchung
        {
            get
            {
                return _Prevbchung;
            }
            set
            {
                _Prevbchung = value;
            }
        }
        private double _Prevachong;
        public double Prevachong
        {
            get
            {
                return _Prevachong;
            }
            set
            {
                _Prevachong = value;
            }
        }
        private double _Prevbchong;
        public double Prevbchong
        {
            get
            {
                return _Prevbchong;
            }
            set
            {
                _Prevbchong = value;
            }
        }
        private double _Prevcash;
        public double Prevcash
        {
            get
            {
                return _Prevcash;
            }
            set
            {
                _Prevcash = value;
            }
        }
        private double _Prevcashyong;
        public double Prevcashyong
        {
            get
            {
                return _Prevcashyong;
            }
            set
            {
                _Prevcashyong = value;
            }
        }
        private double _Prevcard;
        public double Prevcard
        {
            get
            {
                return _Prevcard;
            }
            set
            {
                _Prevcard = value;
            }
        }
        private double _Prevdc;
        public double Prevdc
        {
            get
            {
                return _Prevdc;
            }
            set
            {
                _Prevdc = value;
            }
        }
        private double _Prevmisu;
        public double Prevmisu
        {
            get
            {
                return _Prevmisu;
            }
            set
            {
                _Prevmisu = value;
            }
        }
        private double _Prevhb;
        public double Prevhb
        {
            get
            {
                return _Prevhb;
            }
            set
            {
                _Prevhb = value;
            }
        }
        private string _Suname;
        public string Suname
        {
            get
            {
                return _Suname;
            }
            set
            {
                _Suname = value;
            }
        }
        private string _Gonghyu;
        public string Gonghyu
        {
            get
            {
                return _Gonghyu;
            }
            set
            {
                _Gonghyu = value;
            }
        }
        private string _Kwamok;
        public string Kwamok
        {
            get
            {
                return _Kwamok;
            }
            set
            {
                _Kwamok = value;
            }
        }
        private string _Drgcode;
        public string Drgcode
        {
            get
            {
                return _Drgcode;
            }
            set
            {
                _Drgcode = value;
            }
        }
        private string _Bscode;
        public string Bscode
        {
            get
            {
                return _Bscode;
            }
            set
            {
                _Bscode = value;
            }
        }
        private string _Jongbl;
        public string Jongbl
        {
            get
            {
                return _Jongbl;
            }
            set
            {
                _Jongbl = value;
            }
        }
        private string _Pymd;
        public string Pymd
        {
            get
            {
                return _Pymd;
            }
            set
            {
                _Pymd = value;
            }
        }
        private string _Saupno;
        public string Saupno
        {
            get
            {
                return _Saupno;
            }
            set
            {
                _Saupno = value;
            }
        }
        private string _Sangho;
        public string Sangho
        {
            get
            {
                return _Sangho;
            }
            set
            {
                _Sangho = value;
            }
        }
        private string _Daepyo;
        public string Daepyo
        {
            get
            {
                return _Daepyo;
            }
            set
            {
                _Daepyo = value;
            }
        }
        private string _Juso;
        public string Juso
        {
            get
            {
                return _Juso;
            }
            set
            {
                _Juso = value;
            }
        }
        private string _Tongyn;
        public string Tongyn
        {
            get
            {
                return _Tongyn;
            }
            set
            {
                _Tongyn = value;
            }
        }
        private string _Tongjang;
        public string Tongjang
        {
            get
            {
                return _Tongjang;
            }
            set
            {
                _Tongjang = value;
            }
        }
        /// <summary>
        /// Kicash through Kimisu are another run of doubles whose names repeat parts of earlier
        /// property names; as with the Prev run, no value is copied or computed between them.
        /// </summary>
        private double _Kicash;
        public double Kicash
        {
            get
            {
                return _Kicash;
            }
            set
            {
                _Kicash = value;
            }
        }
        private double _Kicard;
        public double Kicard
        {
            get
            {
                return _Kicard;
            }
            set
            {
                _Kicard = value;
            }
        }
        private double _Kicashyong;
        public double Kicashyong
        {
            get
            {
                return _Kicashyong;
            }
            set
            {
                _Kicashyong = value;
            }
        }
        private double _Kidc;
        public double Kidc
        {
            get
            {
                return _Kidc;
            }
            set
            {
                _Kidc = value;
            }
        }
        private double _Kihb;
        public double Kihb
        {
            get
            {
                return _Kihb;
            }
            set
            {
                _Kihb = value;
            }
        }
        private double _Kimisu;
        public double Kimisu
        {
            get
            {
                return _Kimisu;
            }
            set
            {
                _Kimisu = value;
            }
        }
        /// <summary>
        /// Etc1 to Etc5 are numbered string slots held in separate fields rather than a collection,
        /// so code cannot loop over them by index, and adding a slot means adding a field and
        /// property.
        /// </summary>
        private string _Etc1;
        public string Etc1
        {
            get
            {
                return _Etc1;
            }
            set
            {
                _Etc1 = value;
            }
        }
        private string _Etc2;
        public string Etc2
        {
            get
            {
                return _Etc2;
            }
            set
            {
                _Etc2 = value;
            }
        }
        private string _Etc3;
        public string Etc3
        {
            get
            {
                return _Etc3;
            }
            set
            {
                _Etc3 = value;
            }
        }
        private string _Etc4;
        public string Etc4
        {
            get
            {
                return _Etc4;
            }
            set
            {
                _Etc4 = value;
            }
        }
        private string _Etc5;
        public string Etc5
        {
            get
            {
                return _Etc5;
            }
            set
            {
                _Etc5 = value;
            }
        }
        private double _Drugmargin;
        public double Drugmargin
        {
            get
            {
                return _Drugmargin;
            }
            set
            {
                _Drugmargin = value;
            }
        }
        private double _Schong;
        public double Schong
        {
            get
            {
                return _Schong;
            }
            set
            {
                _Schong = value;
            }
        }
        private double _Notnapbu;
        public double Notnapbu
        {
            get
            {
                return _Notnapbu;
            }
            set
            {
                _Notnapbu = value;
            }
        }
        /// <summary>
        /// Etc6 resumes the numbered string slots after three double properties; the numbering has
        /// no effect on storage, and each slot is independent.
        /// </summary>
        private string _Etc6;
        public string Etc6
        {
            get
            {
                return _Etc6;
            }
            set
            {
                _Etc6 = value;
            }
        }
        private string _Etc7;
        public string Etc7
        {
            get
            {
                return _Etc7;
            }
            set
            {
                _Etc7 = value;
            }
        }
        private string _Etc8;
        public string Etc8
        {
            get
            {
                return _Etc8;
            }
            set
            {
                _Etc8 = value;
            }
        }
        private string _Etc9;
        public string Etc9
        {
            get
            {
                return _Etc9;
            }
            set
            {
                _Etc9 = value;
            }
        }
        private string _Etc10;
        public string Etc10
        {
            get
            {
                return _Etc10;
            }
            set
            {
                _Etc10 = value;
            }
        }
        private string _Etc11;
        public string Etc11
        {
            get
            {
                return _Etc11;
            }
            set
            {
                _Etc11 = value;
            }
        }
        private string _Etc12;
        public string Etc12
        {
            get
            {
                return _Etc12;
            }
            set
            {
                _Etc12 = value;
            }
        }
        private string _Etc13;
        public string Etc13
        {
            get
            {
                return _Etc13;
            }
            set
            {
                _Etc13 = value;
            }
        }
        private string _Etc14;
        public string Etc14
        {
            get
            {
                return _Etc14;
            }
            set
            {
                _Etc14 = value;
            }
        }
        private string _Etc15;
        public string Etc15
        {
            get
            {
                return _Etc15;
            }
            set
            {
                _Etc15 = value;
            }
        }
        /// <summary>
        /// Kumak1 to Kumak5 are numbered double slots, each 0.0 until assigned and unrelated to the
        /// other double properties.
        /// </summary>
        private double _Kumak1;
        public double Kumak1
        {
            get
            {
                return _Kumak1;
            }
            set
            {
                _Kumak1 = value;
            }
        }
        private double _Kumak2;
        public double Kumak2
        {
            get
            {
                return _Kumak2;
            }
            set
            {
                _Kumak2 = value;
            }
        }
        private double _Kumak3;
        public double Kumak3
        {
            get
            {
                return _Kumak3;
            }
            set
            {
                _Kumak3 = value;
            }
        }
        private double _Kumak4;
        public double Kumak4
        {
            get
            {
                return _Kumak4;
            }
            set
            {
                _Kumak4 = value;
            }
        }
        private double _Kumak5;
        public double Kumak5
        {
            get
            {
                return _Kumak5;
            }
            set
            {
                _Kumak5 = value;
            }
        }
        /// <summary>
        /// Num1 and Num2 are stored as strings, so any text is accepted and nothing is parsed as a
        /// number.
        /// </summary>
        private string _Num1;
        public string Num1
        {
            get
            {
                return _Num1;
            }
            set
            {
                _Num1 = value;
            }
        }
        private string _Num2;
        public string Num2
        {
            get
            {
                return _Num2;
            }
            set
            {
                _Num2 = value;
            }
        }
        /// <summary>
        /// Enctype, the last property, is stored like the rest: a plain string with no check on its
        /// value.
        /// </summary>
        private string _Enctype;
        public string Enctype
        {
            get
            {
                return _Enctype;
            }
            set
            {
                _Enctype = value;
            }
        }
    }
}
