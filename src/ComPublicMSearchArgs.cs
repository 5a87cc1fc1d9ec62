/*
 * Holds the values passed along with a search as a mutable bag of properties: the Ymd string,
 * several bool flags, an int and a text value. The constructor sets the defaults. Each property
 * reads and writes its backing field directly and does no checks.
 */
namespace lanviNix
{
    using cspCalculateStructure;

    public class ComPublicMSearchArgs
    {
        private string _Ymd;
        private bool _ReLoad;
        private bool _HisYmdSelected;
        private bool _FormClear;
        private int _HistoryAfterNow;
        private string _DdText;
        private bool _DdTextReset;

        /// <summary>
        /// Sets every field to an empty, false or zero default except _DdText, which stays null
        /// until DdText is assigned.
        /// </summary>
        public ComPublicMSearchArgs()
        {
            this.Ymd = "";
            this.ReLoad = false;
            this.HisYmdSelected = false;
            this.FormClear = false;
            this.HistoryAfterNow = 0;
            this.DdTextReset = false;
        }

        /// <summary>
        /// Accepts any string, including null, with no format check, so callers must check the
        /// value before they parse it.
        /// </summary>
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

        public bool ReLoad
        {
            get
            {
                return _ReLoad;
            }
            set
            {
                _ReLoad = value;
            }
        }

        public bool HisYmdSelected
        {
            get
            {
                return _HisYmdSelected;
            }
            set
            {
                _HisYmdSelected = value;
            }
        }

        public bool FormClear
        {
            get
            {
                return _FormClear;
            }
            set
            {
                _FormClear = value;
            }
        }

        /// <summary>
        /// Stores any int, including negatives, with no range check.
        /// </summary>
        public int HistoryAfterNow
        {
            get
            {
                return _HistoryAfterNow;
            }
            set
            {
                _HistoryAfterNow = value;
            }
        }

        public string DdText
        {
            get
            {
                return _DdText;
            }
            set
            {
                _DdText = value;
            }
        }

        /// <summary>
        /// Stored independently of DdText, so setting one never changes the other.
        /// </summary>
        public bool DdTextReset
        {
            get
            {
                return _DdTextReset;
            }
            set
            {
                _DdTextReset = value;
            }
        }
    }
}
