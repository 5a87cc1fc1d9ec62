/*
 * Carries a small set of values (a code, a date string, an integer and several text fields) as
 * independent get/set properties with no logic. A new instance starts with every string null and
 * the integer at 0.
 */
namespace lanviNix
{
    public class SkNamesModel2
    {
        string _Code;
        string _Ymd;
        /// <summary>
        /// _Ilyun is the only numeric field. Its default is 0, so an unset value looks the same as
        /// an explicit 0, and the setter checks no range, so negative values are stored too.
        /// </summary>
        int _Ilyun;
        string _KorMyung;
        string _EngMyung;
        string _Etc1;
        string _Etc2;
        string _Etc3;


        /// <summary>
        /// Every setter here stores its value unchanged. An empty Code or a malformed Ymd is kept
        /// exactly as given, and nothing enforces uniqueness of Code across instances.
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

        public int Ilyun
        {
            get
            {
                return _Ilyun;
            }
            set
            {
                _Ilyun = value;
            }
        }

        public string KorMyung
        {
            get
            {
                return _KorMyung;
            }
            set
            {
                _KorMyung = value;
            }
        }

        public string EngMyung
        {
            get
            {
                return _EngMyung;
            }
            set
            {
                _EngMyung = value;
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
    }
}
