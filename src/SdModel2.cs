/*
 * Holds one record's worth of loosely related text and amount values as plain get/set properties,
 * with no methods, constructors or validation, so the class only carries data between whatever
 * code fills it and whatever code reads it. Each property reads and writes its own private backing
 * field directly, and no property derives its value from another. Text values are strings and
 * every amount is a double, so nothing here parses, rounds or cross-checks them.
 */
namespace lanviNix
{
    /// <summary>
    /// No constructor is declared, so the language supplies a public parameterless one. A fresh
    /// instance has every string property null (not empty) and every double property 0. Because
    /// there is no Equals override, two instances holding identical values still compare unequal
    /// with ==, since the comparison is by reference.
    /// </summary>
    public class SdModel2
    {
        /// <summary>
        /// Each backing field is private and reached only through the property of the same name
        /// below. The setters add no checks, so null, empty and oversized strings are all stored
        /// exactly as given.
        /// </summary>
        string _Saup;
        string _Weibgu;
        string _Chart;
        string _Yuhyung;
        string _Jinchal;
        /// <summary>
        /// _Ymd and _Time are strings rather than DateTime, so a malformed value such as "abc" is
        /// stored as readily as a well-formed one. Any sorting of them compares characters rather
        /// than calendar order, which matches real order only when every value has the same fixed
        /// width.
        /// </summary>
        string _Ymd;
        string _Time;
        string _Sunapchk;
        /// <summary>
        /// _Sunapkumak is a double, as are the other amount fields in this class. Binary floating
        /// point holds most decimal fractions only approximately; for example, 0.1 + 0.2 gives
        /// 0.30000000000000004, so an exact == test on a sum of these amounts can fail.
        /// </summary>
        double _Sunapkumak;
        double _Boninkumak;
        string _Username;
        /// <summary>
        /// Nothing keeps _Chongkumak, _Chungkumak, _Bigupkumak, _Sunapkumak and _Boninkumak
        /// consistent with one another. Each is set independently, so any total they are meant to
        /// form must be computed and checked by the calling code.
        /// </summary>
        double _Chongkumak;
        double _Chungkumak;
        double _Bigupkumak;
        string _Suname;
        string _Jumin;
        string _Kwamok;
        /// <summary>
        /// The Etc strings are split into Etc1–Etc3 and Etc4–Etc10, with Duty and Kumak1–Kumak3
        /// declared between them. Each is an independent field, and no relation among them is
        /// enforced.
        /// </summary>
        string _Etc1;
        string _Etc2;
        string _Etc3;
        string _Duty;
        /// <summary>
        /// Kumak1–Kumak3 start at 0, so an amount that was never set cannot be told apart from one
        /// explicitly set to zero.
        /// </summary>
        double _Kumak1;
        double _Kumak2;
        double _Kumak3;
        string _Etc4;
        string _Etc5;
        string _Etc6;
        string _Etc7;
        string _Etc8;
        string _Etc9;
        string _Etc10;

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

        public string Sunapchk
        {
            get
            {
                return _Sunapchk;
            }
            set
            {
                _Sunapchk = value;
            }
        }

        /// <summary>
        /// The setter accepts any double, including negative values, NaN and the infinities, and
        /// stores it unchanged. Reading the property returns that exact value.
        /// </summary>
        public double Sunapkumak
        {
            get
            {
                return _Sunapkumak;
            }
            set
            {
                _Sunapkumak = value;
            }
        }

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

        public string Jumin
        {
            get
            {
                return _Jumin;
            }
            set
            {
                _Jumin = value;
            }
        }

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

        public string Duty
        {
            get
            {
                return _Duty;
            }
            set
            {
                _Duty = value;
            }
        }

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
    }
}
