/*
 * Holds one record of text values, each a plain get and set over a private string field, all null
 * until set. Unlike the two other models it has no IDataReader constructor and imports no
 * namespaces, so it can only be filled through its setters or an object initializer after the
 * parameterless constructor.
 */
namespace lanviNix
{
    /// <summary>
    /// Every field is a string and no setter validates or trims its input, so empty and null values
    /// pass through unchanged.
    /// </summary>
    public class PdsFailModel
    {
        private string _Gubun;
        private string _EdiCode;
        private string _Memo;
        private string _Saup;
        private string _Chart;
        private string _Jinchal;
        /// <summary>
        /// User and Computer hold whatever strings the caller assigns; nothing here reads them from
        /// the environment.
        /// </summary>
        private string _User;
        private string _Computer;
        /// <summary>
        /// Etc1 through Etc5 are spare string slots with no rules of their own.
        /// </summary>
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;

        /// <summary>
        /// Declared before the properties but leaves every field null; object initializers run
        /// after it, so values set there replace those nulls.
        /// </summary>
        public PdsFailModel()
        {

        }

        public string Gubun
        {
            get
            {
                return _Gubun;
            }
            set
            {
                _Gubun = value;
            }
        }

        public string EdiCode
        {
            get
            {
                return _EdiCode;
            }
            set
            {
                _EdiCode = value;
            }
        }

        public string Memo
        {
            get
            {
                return _Memo;
            }
            set
            {
                _Memo = value;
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

        public string User
        {
            get
            {
                return _User;
            }
            set
            {
                _User = value;
            }
        }

        public string Computer
        {
            get
            {
                return _Computer;
            }
            set
            {
                _Computer = value;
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
    }
}
