/*
 * Holds one record of long and string values as a plain property bag, with no logic beyond
 * storage. An instance is either created empty and filled by assigning properties, or built from
 * an IDataReader, in which case population is handed entirely to DataReaderEx.SetProperties. No
 * property validates, trims or converts what it is given, so whatever the caller or that helper
 * assigns is returned unchanged.
 */
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// 소견서
    /// </summary>
    public class AkModel
    {
        /// <summary>
        /// Auto, Jrauto and Jyauto are the only 64-bit numeric fields; every other field is a
        /// string, including Ymd, so this class does no date parsing or range checking.
        /// </summary>
        private long _Auto;
        private long _Jrauto;
        private long _Jyauto;
        private string _AccessNumber;
        private string _Saup;
        private string _Weibgu;
        private string _Chart;
        private string _Yuhyung;
        private string _Jinchal;
        private string _Ymd;
        private string _Dup;
        private string _Linknumber;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;

        /// <summary>
        /// Like every property in this class, a direct pass-through to its backing field: null,
        /// empty or duplicate values are stored and returned exactly as given.
        /// </summary>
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

        public long Jrauto
        {
            get
            {
                return _Jrauto;
            }

            set
            {
                _Jrauto = value;
            }
        }

        public long Jyauto
        {
            get
            {
                return _Jyauto;
            }

            set
            {
                _Jyauto = value;
            }
        }

        public string AccessNumber
        {
            get
            {
                return _AccessNumber;
            }

            set
            {
                _AccessNumber = value;
            }
        }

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

        public string Dup
        {
            get
            {
                return _Dup;
            }

            set
            {
                _Dup = value;
            }
        }

        public string Linknumber
        {
            get
            {
                return _Linknumber;
            }

            set
            {
                _Linknumber = value;
            }
        }

        /// <summary>
        /// Etc1 through Etc5 are five identical string slots; nothing in this class reads them or
        /// gives any of them a special meaning.
        /// </summary>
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

        /// <summary>
        /// Leaves every string null and every long at 0, so code that reads a property before
        /// setting it must handle null rather than an empty string.
        /// </summary>
        public AkModel()
        {
        }

        /// <summary>
        /// Does nothing but pass this instance and the reader to DataReaderEx.SetProperties; any
        /// field that helper does not assign keeps its default of null or 0.
        /// </summary>
        public AkModel(IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }
}
