/*
 * Holds one row of the FixedFormAuth table as 20 string properties, each a plain get/set over its
 * own backing field with no checks, conversions or change notification. Instances come only from
 * the parameterless constructor and are then filled property by property, since there is no reader
 * or mapping constructor here.
 */
using System;
using System.Windows.Forms;

namespace lanviNix    // Class Name :=> [FixedFormAuth] <= Table Name
{
    public class FixedFormAuthModel
    {
        #region Fields                                                                                             
        /// <summary>
        /// String and string name the same System.String type, so the mixed spelling among these
        /// fields makes no difference to storage or binding.
        /// </summary>
        private String _Id;
        private String _Formcode;
        private String _Formname;
        private String _Auth;
        private String _Read;
        private String _Insert;
        private String _Delete;
        private String _Print;
        private String _Dc;
        private string _Inuser;
        private String _Upuser;
        private String _Dcuser;
        /// <summary>
        /// Indate, Update and Dcdate are kept as strings; nothing here parses them, so their format
        /// is whatever the caller assigns.
        /// </summary>
        private string _Indate;
        private string _Update;
        private string _Dcdate;
        private String _Etc1;
        private String _Etc2;
        private String _Etc3;
        private String _Etc4;
        private String _Etc5;
        #endregion                         

        #region Properties                 

        public String Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public String Formcode
        {
            get { return _Formcode; }
            set { _Formcode = value; }
        }
        public String Formname
        {
            get { return _Formname; }
            set { _Formname = value; }
        }
        public String Auth
        {
            get { return _Auth; }
            set { _Auth = value; }
        }
        /// <summary>
        /// Read, Insert, Delete and Print are free-form strings, not booleans; any value a caller
        /// stores is kept as given, and each starts as null.
        /// </summary>
        public String Read
        {
            get { return _Read; }
            set { _Read = value; }
        }
        public String Insert
        {
            get { return _Insert; }
            set { _Insert = value; }
        }
        public String Delete
        {
            get { return _Delete; }
            set { _Delete = value; }
        }
        public String Print
        {
            get { return _Print; }
            set { _Print = value; }
        }
        public String Dc
        {
            get { return _Dc; }
            set { _Dc = value; }
        }
        public String Inuser
        {
            get { return _Inuser; }
            set { _Inuser = value; }
        }
        public String Upuser
        {
            get { return _Upuser; }
            set { _Upuser = value; }
        }
        public String Dcuser
        {
            get { return _Dcuser; }
            set { _Dcuser = value; }
        }
        public string Indate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }
        public string Update
        {
            get { return _Update; }
            set { _Update = value; }
        }
        public string Dcdate
        {
            get { return _Dcdate; }
            set { _Dcdate = value; }
        }
        public String Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }
        public String Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }
        public String Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }
        public String Etc4
        {
            get { return _Etc4; }
            set { _Etc4 = value; }
        }
        public String Etc5
        {
            get { return _Etc5; }
            set { _Etc5 = value; }
        }

        #endregion                         

        #region Constructors               

        /// <summary>
        /// Being the only constructor, it leaves all 20 properties null until assigned.
        /// </summary>
        public FixedFormAuthModel() { }

        #endregion
    }
}
