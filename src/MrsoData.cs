/*
 * Reads rows of the mrso table into MrsoModel objects. GetList builds a SELECT from
 * caller-supplied column and filter text, streams it through modCommon.MyReader and constructs one
 * MrsoModel per row from the live reader, and GetModel keeps the first. MrsoModel is a plain
 * property bag whose values are assigned by DataReaderEx.SetProperties.
 */
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class MrsoData
    {
        public MrsoData()
        {
        }

        /// <summary>
        /// Returns null when nothing matches, because MrsoModel is a class, so callers must check
        /// the result before use.
        /// </summary>
        public static MrsoModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<MrsoModel> lists = GetList(fromQuery, whereQuery);
            return lists.Count > 0 ? lists[0] : null;
        }

        public static List<MrsoModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<MrsoModel> lists = new List<MrsoModel>();
            // whereQuery is appended right after "WHERE 1 = 1 ", so it needs a leading connector
            // such as " AND ...".
            string sqlQuery = $@"
SELECT {fromQuery} FROM mrso
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sqlQuery += whereQuery;
            }
            // Unlike the me and nmessage2 readers, this passes the literal "emr" instead of
            // WSREC.DBDir. The using block closes the reader even if a row constructor throws.
            using (var rd = modCommon.MyReader(modCommon.myCon, sqlQuery, "emr"))
            {
                while (rd.Read())
                {
                    lists.Add(new MrsoModel(rd));
                }
            }

            return lists;
        }
    }

    public class MrsoModel
    {
        private string _Mrfcode;

        public string Mrfcode
        {
            get { return _Mrfcode; }
            set { _Mrfcode = value; }
        }

        private string _Element;

        public string Element
        {
            get { return _Element; }
            set { _Element = value; }
        }

        private string _Code;

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _So;

        public string So
        {
            get { return _So; }
            set { _So = value; }
        }

        private string _Etc1;

        public string Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value; }
        }

        private string _Etc2;

        public string Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value; }
        }

        private string _Etc3;

        public string Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value; }
        }

        private string _Etc4;

        public string Etc4
        {
            get { return _Etc4; }
            set { _Etc4 = value; }
        }

        private string _Etc5;

        public string Etc5
        {
            get { return _Etc5; }
            set { _Etc5 = value; }
        }

        /// <summary>
        /// Must be called while the reader is positioned on a row, as GetList's Read loop does; the
        /// reader is not advanced here.
        /// </summary>
        public MrsoModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
