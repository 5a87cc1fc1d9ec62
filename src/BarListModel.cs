/*
 * Holds one barcode list row as string fields plus a long Gdauto, filled from an IDataReader
 * through DataReaderEx.SetProperties. Two read-only properties, Chart and PresYmd, are not stored
 * but are cut from fixed positions of Key on every read, so they change whenever Key changes.
 */
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class BarListModel
    {
        private string _Barno;
        private string _Ymd;
        private long _Gdauto;
        private string _Bartype;
        private string _Sampletype;
        private string _Samplemyung;
        private string _Midcode;
        private string _Barcode;
        private string _Key;
        private string _Labs;
        private string _Etc1;
        private string _Etc2;

        public string Barno
        {
            get
            {
                return _Barno;
            }
            set
            {
                _Barno = value;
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

        public long Gdauto
        {
            get
            {
                return _Gdauto;
            }
            set
            {
                _Gdauto = value;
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

        public string Samplemyung
        {
            get
            {
                return _Samplemyung;
            }
            set
            {
                _Samplemyung = value;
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

        public string Barcode
        {
            get
            {
                return _Barcode;
            }
            set
            {
                _Barcode = value;
            }
        }

        /// <summary>
        /// Key is the source of Chart and PresYmd, so its layout must keep those substrings at
        /// 1-based positions 6 and 21.
        /// </summary>
        public string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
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

        /// <summary>
        /// Strings.Mid is 1-based, so this returns up to eight characters starting at the sixth,
        /// positions 6 to 13 of Key. Example: a 10-character Key yields only positions 6 to 10,
        /// because Mid returns whatever remains when fewer than Length characters are left.
        /// </summary>
        public string Chart
        {
            get
            {
                return Strings.Mid(Key, 6, 8);
            }
        }

        /// <summary>
        /// Takes positions 21 to 28 of Key. If Key has fewer than 21 characters, Strings.Mid
        /// returns an empty string rather than throwing; with 24 characters it returns only
        /// positions 21 to 24.
        /// </summary>
        public string PresYmd
        {
            get
            {
                return Strings.Mid(Key, 21, 8);
            }
        }

        /// <summary>
        /// No parameterless constructor exists, so every instance comes from a reader; Chart and
        /// PresYmd have no setter and are derived from Key alone.
        /// </summary>
        public BarListModel(IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }
}
