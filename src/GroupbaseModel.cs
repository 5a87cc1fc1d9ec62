/*
 * Holds one row of the GroupBase table as 13 string properties, each a plain pass-through to its
 * backing field. Instances come either empty from the parameterless constructor or from an
 * IDataReader, in which case the whole job of filling properties is handed to
 * DataReaderEx.SetProperties.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;

namespace lanviNix     // Class Name :=> [GroupBase] <= Table Name
{                                                                                      
    // 처방 SET 등록 코드 맵핑 테이블                                                                                                             
    public class GroupbaseModel
    {
        #region Fields                                                                                             
        /// <summary>
        /// Every field, Index included, is a string, so comparing two Index values as text puts
        /// "10" before "9".
        /// </summary>
        private string _Section;
        private string _Gubun;
        private string _Index;
        private string _Group;
        private string _Lgroup;
        private string _Mgroup;
        private string _Groupname;
        private string _Lgroupname;
        private string _Mgroupname;
        private string _Username;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        #endregion                         

        #region Properties                 

        public string Section
        {
            get { return _Section; }
            set { _Section = value; }
        }
        public string Gubun
        {
            get { return _Gubun; }
            set { _Gubun = value; }
        }
        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        /// <summary>
        /// Group, Lgroup and Mgroup each sit beside a name property (Groupname, Lgroupname,
        /// Mgroupname); the class keeps them independent, so setting a code never updates its name.
        /// </summary>
        public string Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        public string Lgroup
        {
            get { return _Lgroup; }
            set { _Lgroup = value; }
        }
        public string Mgroup
        {
            get { return _Mgroup; }
            set { _Mgroup = value; }
        }
        public string Groupname
        {
            get { return _Groupname; }
            set { _Groupname = value; }
        }
        public string Lgroupname
        {
            get { return _Lgroupname; }
            set { _Lgroupname = value; }
        }
        public string Mgroupname
        {
            get { return _Mgroupname; }
            set { _Mgroupname = value; }
        }
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        public string Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }
        public string Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }
        public string Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }

        #endregion                         

        #region Constructors               
                                                                     
        /// <summary>
        /// Leaves all 13 properties null, for callers that fill the object by hand.
        /// </summary>
        public GroupbaseModel() { }

        #endregion

        #region DataBaseAccess             
                                          
        /// <summary>
        /// Sets nothing itself: any property that DataReaderEx.SetProperties does not assign from
        /// dr stays null.
        /// </summary>
        public GroupbaseModel(System.Data.IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this,  dr);
        }

        #endregion
    }
}
