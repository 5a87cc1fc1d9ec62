/*
 * Carries one record as twelve string properties that store and return values unchanged, with no
 * parsing or checks. An instance is either created empty and filled by hand, or filled from a data
 * reader through DataReaderEx.SetProperties. The class reads nothing on its own: all values come
 * from the caller or from the reader it is given.
 */
using System.ComponentModel.DataAnnotations;
using ConvenientLib.Common.Sqls;
using System.Data;
namespace lanviNix
{
    public class YsRepModel
    {
        private string _Code;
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

        private string _Rcode;
        public string Rcode
        {
            get
            {
                return _Rcode;
            }
            set
            {
                _Rcode = value;
            }
        }

        private string _Name;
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

        private string _Rname;
        public string Rname
        {
            get
            {
                return _Rname;
            }
            set
            {
                _Rname = value;
            }
        }

        /// <summary>
        /// Indate, like every other property here, is a string, so any date or time text is kept
        /// exactly as supplied.
        /// </summary>
        private string _Indate;
        public string Indate
        {
            get
            {
                return _Indate;
            }
            set
            {
                _Indate = value;
            }
        }

        /// <summary>
        /// Update is an ordinary string property; setting it only stores the value and runs no
        /// database work.
        /// </summary>
        private string _Update;
        public string Update
        {
            get
            {
                return _Update;
            }
            set
            {
                _Update = value;
            }
        }

        private string _Inuser;
        public string Inuser
        {
            get
            {
                return _Inuser;
            }
            set
            {
                _Inuser = value;
            }
        }

        private string _Upuser;
        public string Upuser
        {
            get
            {
                return _Upuser;
            }
            set
            {
                _Upuser = value;
            }
        }

        /// <summary>
        /// Etc1 to Etc3 are three extra string slots with the same plain get and set as the rest.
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

        /// <summary>
        /// Leaves all twelve properties null, for callers that assign values one by one.
        /// </summary>
        public YsRepModel()
        {
            // do nothing
        }

        /// <summary>
        /// Hands this instance and the reader to SetProperties, which sets the properties from the
        /// reader's current row.
        /// </summary>
        public YsRepModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
