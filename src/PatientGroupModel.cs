/*
 * Holds one patient group record as mutable properties, each a direct get and set over a private
 * backing field with no validation. It is either built empty and filled through the setters, or
 * built from an IDataReader by passing itself and the reader to DataReaderEx.SetProperties. Itauto
 * is a double and Age an int, both reading 0 until set; every other value, including the Etc1 to
 * Etc5 slots, is a string that reads null until set.
 */
using System;

using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Stores data only; Equals and GetHashCode are not overridden, so two records with equal
    /// values compare as different objects.
    /// </summary>
    public class PatientGroupModel
    {
        /// <summary>
        /// A double rather than an integer type, so whole numbers above 2^53 lose exactness when
        /// stored, and equality tests on it compare floating-point values.
        /// </summary>
        private double _Itauto;
        private string _Chart;
        /// <summary>
        /// Ibymd, Ymd, Indate, Update and Dcdate are all held as strings, so whatever text is
        /// supplied is stored without parsing and sorting them compares text.
        /// </summary>
        private string _Ibymd;
        private string _Psygubun;
        private string _Ymd;
        private string _Group;
        private string _Groupname;
        private string _Suname;
        private string _Sex;
        /// <summary>
        /// No range check is applied, so negative or very large values are stored as given, and 0
        /// cannot be told apart from an unset age.
        /// </summary>
        private int _Age;
        /// <summary>
        /// Uses the String alias, the same System.String type as the other string fields.
        /// </summary>
        private String _Bscode;
        private string _Dc;
        private string _Indate;
        private string _Update;
        private string _Dcdate;
        private string _Inuser;
        private string _Upuser;
        private string _Dcuser;
        /// <summary>
        /// Etc1 through Etc5 are five spare string slots with no rules of their own in this class.
        /// </summary>
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;

        public double Itauto
        {
            get
            {
                return _Itauto;
            }
            set
            {
                _Itauto = value;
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

        public string Ibymd
        {
            get
            {
                return _Ibymd;
            }
            set
            {
                _Ibymd = value;
            }
        }

        public string Psygubun
        {
            get
            {
                return _Psygubun;
            }
            set
            {
                _Psygubun = value;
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

        public string Group
        {
            get
            {
                return _Group;
            }
            set
            {
                _Group = value;
            }
        }

        public string Groupname
        {
            get
            {
                return _Groupname;
            }
            set
            {
                _Groupname = value;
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

        public string Sex
        {
            get
            {
                return _Sex;
            }
            set
            {
                _Sex = value;
            }
        }

        public int Age
        {
            get
            {
                return _Age;
            }
            set
            {
                _Age = value;
            }
        }

        public String Bscode
        {
            get
            {
                return _Bscode;
            }
            set
            {
                _Bscode = value;
            }
        }

        public string Dc
        {
            get
            {
                return _Dc;
            }
            set
            {
                _Dc = value;
            }
        }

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
        /// Only a property name: its setter assigns the backing field and triggers no write or
        /// refresh anywhere else.
        /// </summary>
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

        public string Dcdate
        {
            get
            {
                return _Dcdate;
            }
            set
            {
                _Dcdate = value;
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

        public string Dcuser
        {
            get
            {
                return _Dcuser;
            }
            set
            {
                _Dcuser = value;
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

        /// <summary>
        /// Leaves strings null and Itauto and Age at 0, for filling through setters or an object
        /// initializer.
        /// </summary>
        public PatientGroupModel()
        {

        }

        /// <summary>
        /// Hands this instance, typed as PatientGroupModel, and the reader to
        /// DataReaderEx.SetProperties without a null check or a call to Read, so the reader must
        /// already be in the state that method needs.
        /// </summary>
        public PatientGroupModel(IDataReader dr)
        {
            // Unlike the OrderTableModel constructor, no third argument is passed here.
            DataReaderEx.SetProperties<PatientGroupModel>(this, dr);
        }
    }
}
