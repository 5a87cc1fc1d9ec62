/*
 * Two plain data holders whose only members are field-backed properties. VCInstallInfo carries a
 * name, product codes, display-name tokens and an installer path. Its constructor sets the strings
 * to empty and the arrays to zero length, so readers can skip null checks until a caller assigns
 * null. WeJinListModel carries one record made of string fields and a double Auto, and its
 * constructor leaves every field at its default.
 */
namespace lanviNix
{
    public class VCInstallInfo
    {
        private string _Name;
        /// <summary>
        /// The getter returns the stored array instance itself, so changing its elements changes
        /// this object's data.
        /// </summary>
        private string[] _ProductCodes;
        private string[] _DisplayNameTokens;
        private string _InstallerPath;
        /// <summary>
        /// Assigns through the properties, so a new instance never exposes null until a setter
        /// stores null.
        /// </summary>
        public VCInstallInfo()
        {
            Name = "";
            ProductCodes = new string[0];
            DisplayNameTokens = new string[0];
            InstallerPath = "";
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        public string[] ProductCodes
        {
            get
            {
                return _ProductCodes;
            }

            // The setter stores the array exactly as given, including null, which replaces the
            // empty default.
            set
            {
                _ProductCodes = value;
            }
        }

        public string[] DisplayNameTokens
        {
            get
            {
                return _DisplayNameTokens;
            }

            set
            {
                _DisplayNameTokens = value;
            }
        }

        public string InstallerPath
        {
            get
            {
                return _InstallerPath;
            }

            set
            {
                _InstallerPath = value;
            }
        }
    }

    public class WeJinListModel
    {
        /// <summary>
        /// Auto is a double, which holds whole numbers exactly only up to 2^53.
        /// </summary>
        private double _Auto;
        private string _Saup;
        private string _Chart;
        private string _Yuhyung;
        private string _Jinchal;
        private string _Ymd;
        private string _Jd;
        private string _Sd;
        private string _Sn;
        private string _Jr;
        private string _Jdtime;
        private string _Sntime;
        private string _Jrtime;
        private string _Chojae;
        private string _Gongsang;
        private string _License1;
        private string _License2;
        private string _License3;

        /// <summary>
        /// Nothing is initialised here: every string field starts as null and Auto starts as 0.
        /// </summary>
        public WeJinListModel()
        {
        }

        /// <summary>
        /// The setter stores the value as given, with no rounding or range check.
        /// </summary>
        public double Auto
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

        /// <summary>
        /// Like every other string property here, it stores and returns the value unchanged,
        /// including null or blank text.
        /// </summary>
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

        public string Jd
        {
            get
            {
                return _Jd;
            }

            set
            {
                _Jd = value;
            }
        }

        public string Sd
        {
            get
            {
                return _Sd;
            }

            set
            {
                _Sd = value;
            }
        }

        public string Sn
        {
            get
            {
                return _Sn;
            }

            set
            {
                _Sn = value;
            }
        }

        public string Jr
        {
            get
            {
                return _Jr;
            }

            set
            {
                _Jr = value;
            }
        }

        public string Jdtime
        {
            get
            {
                return _Jdtime;
            }

            set
            {
                _Jdtime = value;
            }
        }

        public string Sntime
        {
            get
            {
                return _Sntime;
            }

            set
            {
                _Sntime = value;
            }
        }

        public string Jrtime
        {
            get
            {
                return _Jrtime;
            }

            set
            {
                _Jrtime = value;
            }
        }

        public string Chojae
        {
            get
            {
                return _Chojae;
            }

            set
            {
                _Chojae = value;
            }
        }

        public string Gongsang
        {
            get
            {
                return _Gongsang;
            }

            set
            {
                _Gongsang = value;
            }
        }

        /// <summary>
        /// License1, License2 and License3 are separate fields with no link between them in this
        /// class.
        /// </summary>
        public string License1
        {
            get
            {
                return _License1;
            }

            set
            {
                _License1 = value;
            }
        }

        public string License2
        {
            get
            {
                return _License2;
            }

            set
            {
                _License2 = value;
            }
        }

        public string License3
        {
            get
            {
                return _License3;
            }

            set
            {
                _License3 = value;
            }
        }
    }
}
