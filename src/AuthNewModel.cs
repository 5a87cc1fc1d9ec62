/*
 * Carries one permission record: an Auth flag, per-action flags for select, insert, update, delete
 * and print, further string fields and an int ProSeq. The five action getters share one rule: when
 * Auth equals "1" they report "1" regardless of what was stored, otherwise they return the stored
 * value. Setters always store the raw value, so the override is applied only on read and follows
 * whatever Auth holds at that moment. Instances can only be built from an IDataReader and are
 * filled through DataReaderEx.SetProperties.
 */
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// AuthNew Model
    /// </summary>
    public class AuthNewModel
    {
        private string _Auth;
        private string _Insert;
        private string _Select;
        private string _Update;
        private string _Delete;
        private string _Print;
        private string _Index;
        private string _User;
        private string _Procode;
        private string _Promyung;
        private int _ProSeq;
        private string _Inuser;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;

        public string Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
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

        public string Procode
        {
            get
            {
                return _Procode;
            }
            set
            {
                _Procode = value;
            }
        }

        public string Promyung
        {
            get
            {
                return _Promyung;
            }
            set
            {
                _Promyung = value;
            }
        }

        /// <summary>
        /// ProSeq is the only integer field and reads as 0 if it was never assigned.
        /// </summary>
        public int ProSeq
        {
            get
            {
                return _ProSeq;
            }
            set
            {
                _ProSeq = value;
            }
        }

        /// <summary>
        /// Auth is compared with "1" by ordinary string equality, so null, "01" or " 1" do not
        /// trigger the override in the action getters.
        /// </summary>
        public string Auth
        {
            get
            {
                return _Auth;
            }
            set
            {
                _Auth = value;
            }
        }

        /// <summary>
        /// Example: Auth = "1" with stored _Select = "0" yields "1"; Auth = "0" with stored "0"
        /// yields "0". Insert, Update, Delete and Print follow the same pattern, and a null stored
        /// value comes back as null when Auth is not "1".
        /// </summary>
        public string Select
        {
            get
            {
                string selectRet = "";
                if (Auth == "1")
                    selectRet = "1";
                else
                    selectRet = _Select;

                return selectRet;
            }
            // Stores the raw value even while Auth is "1"; changing Auth later makes the getter
            // expose this stored value again.
            set
            {
                _Select = value;
            }
        }

        public string Insert
        {
            get
            {
                string insertRet = "";
                if (Auth == "1")
                    insertRet = "1";
                else
                    insertRet = _Insert;

                return insertRet;
            }
            set
            {
                _Insert = value;
            }
        }

        public string Update
        {
            get
            {
                string updateRet = "";
                if (Auth == "1")
                    updateRet = "1";
                else
                    updateRet = _Update;
                return updateRet;
            }
            set
            {
                _Update = value;
            }
        }

        public string Delete
        {
            get
            {
                string deleteRet = "";
                if (Auth == "1")
                    deleteRet = "1";
                else
                    deleteRet = _Delete;
                return deleteRet;
            }
            set
            {
                _Delete = value;
            }
        }

        public string Print
        {
            get
            {
                string printRet = "";
                if (Auth == "1")
                    printRet = "1";
                else
                    printRet = _Print;
                return printRet;
            }
            set
            {
                _Print = value;
            }
        }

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

        /// <summary>
        /// This is the only constructor, so there is no parameterless way to create an instance;
        /// population is delegated entirely to DataReaderEx.SetProperties.
        /// </summary>
        public AuthNewModel(IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }
}
