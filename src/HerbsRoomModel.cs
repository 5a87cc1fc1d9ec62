/*
 * Holds one record of eleven string properties and compares two such records field by field. It
 * can be built empty or filled from a data reader, in which case DataReaderEx.SetProperties sets
 * the properties from the current record. IsEquals covers every property, so two instances are
 * equal only when all eleven values match.
 */
using System.Data;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// 한약진료실 모델
    /// </summary>
    public class HerbsRoomModel
    {
        #region [속성]

        private string _Gubun;
        public string Gubun
        {
            get { return _Gubun; }
            set { _Gubun = value; }
        }

        private string _Code;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Num;
        public string Num
        {
            get { return _Num; }
            set { _Num = value; }
        }

        private string _Pr_doctype;
        public string Pr_doctype
        {
            get { return _Pr_doctype; }
            set { _Pr_doctype = value; }
        }

        private string _Pr_meonheo;
        public string Pr_meonheo
        {
            get { return _Pr_meonheo; }
            set { _Pr_meonheo = value; }
        }

        private string _Pr_name;
        public string Pr_name
        {
            get { return _Pr_name; }
            set { _Pr_name = value; }
        }

        private string _Pub_yoyangkiho;
        public string Pub_yoyangkiho
        {
            get { return _Pub_yoyangkiho; }
            set { _Pub_yoyangkiho = value; }
        }

        private string _Pub_name;
        public string Pub_name
        {
            get { return _Pub_name; }
            set { _Pub_name = value; }
        }

        private string _Pub_Tel;
        public string Pub_Tel
        {
            get { return _Pub_Tel; }
            set { _Pub_Tel = value; }
        }

        private string _Pub_Location;
        public string Pub_Location
        {
            get { return _Pub_Location; }
            set { _Pub_Location = value; }
        }

        private string _Default;
        public string Default
        {
            get { return _Default; }
            set { _Default = value; }
        }

        #endregion

        #region [생성자]

        /// <summary>
        /// Lets callers create an instance and assign the properties one by one, without a reader.
        /// </summary>
        public HerbsRoomModel()
        {
        }

        /// <summary>
        /// The reader must already be positioned on a row by a successful Read.
        /// </summary>
        public HerbsRoomModel(IDataReader dr)
        {
            DataReaderEx.SetProperties<HerbsRoomModel>(this, (IDataRecord)dr);
        }

        #endregion

        #region [비교]

        /// <summary>
        /// Compares values, not references, so a separate copy with the same values matches. It
        /// uses VB string comparison in binary mode: case matters, so "a" and "A" differ, while
        /// null and the empty string count as equal. The &amp;&amp; chain stops at the first
        /// property that differs. Passing null for hr throws a NullReferenceException at the first
        /// property access.
        /// </summary>
        public bool IsEquals(HerbsRoomModel hr)
        {
            return ((Operators.CompareString(Gubun, hr.Gubun, false) == 0 &&
                Operators.CompareString(Code, hr.Code, false) == 0) &&
                Operators.CompareString(Num, hr.Num, false) == 0) &&
                Operators.CompareString(Pr_doctype, hr.Pr_doctype, false) == 0 &&
                Operators.CompareString(Pr_meonheo, hr.Pr_meonheo, false) == 0 &&
                Operators.CompareString(Pr_name, hr.Pr_name, false) == 0 &&
                Operators.CompareString(Pub_yoyangkiho, hr.Pub_yoyangkiho, false) == 0 &&
                Operators.CompareString(Pub_name, hr.Pub_name, false) == 0 &&
                Operators.CompareString(Pub_Tel, hr.Pub_Tel, false) == 0 &&
                Operators.CompareString(Pub_Location, hr.Pub_Location, false) == 0 &&
                Operators.CompareString(Default, hr.Default, false) == 0;
        }

        #endregion
    }
}
