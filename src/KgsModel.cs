/*
 * Holds one record's values as settable properties with no logic of their own. The parameterless
 * constructor leaves every string null and every int 0. The IDataReader constructor hands this
 * instance and the reader's current row to DataReaderEx.SetProperties.
 */
using MySql.Data.MySqlClient;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class KgsModel
    {
        /// <summary>
        /// Four fields are ints (Dup, Link, Equipno, TAT) and every other field is a string,
        /// including each high and low pair, so comparing those pairs as numbers requires parsing
        /// them first.
        /// </summary>
        private string _Code;
        private int _Dup;
        private string _Subcode;
        private string _Midcode;
        private string _Myung;
        private string _Submyung;
        private int _Link;
        private string _Jungsang;
        /// <summary>
        /// Each male, female and child high and low pair is stored separately, and nothing in this
        /// class checks that low is below high.
        /// </summary>
        private string _Malehigh;
        private string _Malelow;
        private string _Femalehigh;
        private string _Femalelow;
        private string _Childhigh;
        private string _Childlow;
        private int _Equipno;
        private string _Danwi;
        private string _Sampletype;
        private string _Labs;
        private string _Bartype;
        private string _Statcode;
        private string _Chamgo;
        private string _Username;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private int _TAT;
        private string _Etc4;
        private string _Etc5;
        private string _calTarget;
        private string _autoCalculate;
        private string _eGFRType;

        /// <summary>
        /// Each property from here on only reads or writes its backing field, with no validation or
        /// conversion.
        /// </summary>
        public string Code
        {
            get
            {
                return _Code;
            }

            set
            {
                _Code = value;
            }
        }

        public int Dup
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

        public string Subcode
        {
            get
            {
                return _Subcode;
            }

            set
            {
                _Subcode = value;
            }
        }

        public string Midcode
        {
            get
            {
                return _Midcode;
            }

            set
            {
                _Midcode = value;
            }
        }

        public string Myung
        {
            get
            {
                return _Myung;
            }

            set
            {
                _Myung = value;
            }
        }

        public string Submyung
        {
            get
            {
                return _Submyung;
            }

            set
            {
                _Submyung = value;
            }
        }

        public int Link
        {
            get
            {
                return _Link;
            }

            set
            {
                _Link = value;
            }
        }

        public string Jungsang
        {
            get
            {
                return _Jungsang;
            }

            set
            {
                _Jungsang = value;
            }
        }

        public string Malehigh
        {
            get
            {
                return _Malehigh;
            }

            set
            {
                _Malehigh = value;
            }
        }

        public string Malelow
        {
            get
            {
                return _Malelow;
            }

            set
            {
                _Malelow = value;
            }
        }

        public string Femalehigh
        {
            get
            {
                return _Femalehigh;
            }

            set
            {
                _Femalehigh = value;
            }
        }

        public string Femalelow
        {
            get
            {
                return _Femalelow;
            }

            set
            {
                _Femalelow = value;
            }
        }

        public string Childhigh
        {
            get
            {
                return _Childhigh;
            }

            set
            {
                _Childhigh = value;
            }
        }

        public string Childlow
        {
            get
            {
                return _Childlow;
            }

            set
            {
                _Childlow = value;
            }
        }

        public int Equipno
        {
            get
            {
                return _Equipno;
            }

            set
            {
                _Equipno = value;
            }
        }

        public string Danwi
        {
            get
            {
                return _Danwi;
            }

            set
            {
                _Danwi = value;
            }
        }

        public string Sampletype
        {
            get
            {
                return _Sampletype;
            }

            set
            {
                _Sampletype = value;
            }
        }

        public string Labs
        {
            get
            {
                return _Labs;
            }

            set
            {
                _Labs = value;
            }
        }

        public string Bartype
        {
            get
            {
                return _Bartype;
            }

            set
            {
                _Bartype = value;
            }
        }

        public string Statcode
        {
            get
            {
                return _Statcode;
            }

            set
            {
                _Statcode = value;
            }
        }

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

        public int TAT
        {
            get
            {
                return _TAT;
            }

            set
            {
                _TAT = value;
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
        /// These three behave the same as the longer properties above, only written with expression
        /// bodies; their names start in lower case.
        /// </summary>
        public string calTarget { get => _calTarget; set => _calTarget = value; }
        public string autoCalculate { get => _autoCalculate; set => _autoCalculate = value; }
        public string eGFRType { get => _eGFRType; set => _eGFRType = value; }

        public KgsModel()
        {
            
        }

        /// <summary>
        /// The reader must already be on a row. Any property that SetProperties does not set keeps
        /// its default of null or 0.
        /// </summary>
        public KgsModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
