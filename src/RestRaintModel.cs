/*
 * A mutable data holder with one private field and one get/set property for each value, and no
 * logic of its own. Nothing in this class fills or validates it.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace lanviNix
{
    public class RestRaintModel
    {
        /// <summary>
        /// The fields start at their defaults: _Auto is 0, and every string and byte[] field is
        /// null until its setter runs.
        /// </summary>
        int _Auto;
        string _Chart;
        string _Suname;
        string _Yuhyung;
        string _Jinchal;
        string _Ibymd;
        string _Ymd;
        string _Time;
        string _Efymd;
        string _Eftime;
        string _Efindicator;
        /// <summary>
        /// The byte[] fields keep whatever array a caller sets, not a copy, so changing that array
        /// later also changes what the getter returns.
        /// </summary>
        byte[] _Efisign;
        string _Efperformer;
        byte[] _Efpsign;
        string _Releaseymd;
        string _Releasetime;
        string _Rlindicator;
        byte[] _Rlisign;
        string _Rlperformer;
        byte[] _Rlpsign;
        string _Diagnosis;
        string _Field1;
        string _Field15;
        string _Sex;
        string _Age;
        string _Bscode;
        /// <summary>
        /// The empty constructor leaves every field at its default, so callers fill the object
        /// through the setters, for example with an object initializer.
        /// </summary>
        public RestRaintModel()
        {

        }
        /// <summary>
        /// Each property reads and writes its backing field directly, without checks, so empty or
        /// malformed date and time strings pass through unchanged.
        /// </summary>
        public int Auto { get { return _Auto; } set { _Auto = value; } }
        public string Chart { get { return _Chart; } set { _Chart = value; } }
        public string Suname { get { return _Suname; } set { _Suname = value; } }
        public string Yuhyung { get { return _Yuhyung; } set { _Yuhyung = value; } }
        public string Jinchal { get { return _Jinchal; } set { _Jinchal = value; } }
        public string Ibymd { get { return _Ibymd; } set { _Ibymd = value; } }
        public string Ymd { get { return _Ymd; } set { _Ymd = value; } }
        public string Time { get { return _Time; } set { _Time = value; } }
        public string Efymd { get { return _Efymd; } set { _Efymd = value; } }
        public string Eftime { get { return _Eftime; } set { _Eftime = value; } }
        public string Efindicator { get { return _Efindicator; } set { _Efindicator = value; } }
        /// <summary>
        /// The getter returns the stored array itself; the same holds for Efpsign, Rlisign and
        /// Rlpsign.
        /// </summary>
        public byte[] Efisign { get { return _Efisign; } set { _Efisign = value; } }
        public string Efperformer { get { return _Efperformer; } set { _Efperformer = value; } }
        public byte[] Efpsign { get { return _Efpsign; } set { _Efpsign = value; } }
        public string Releaseymd { get { return _Releaseymd; } set { _Releaseymd = value; } }
        public string Releasetime { get { return _Releasetime; } set { _Releasetime = value; } }
        public string Rlindicator { get { return _Rlindicator; } set { _Rlindicator = value; } }
        public byte[] Rlisign { get { return _Rlisign; } set { _Rlisign = value; } }
        public string Rlperformer { get { return _Rlperformer; } set { _Rlperformer = value; } }
        public byte[] Rlpsign { get { return _Rlpsign; } set { _Rlpsign = value; } }
        public string Diagnosis { get { return _Diagnosis; } set { _Diagnosis = value; } }
        public string Field1 { get { return _Field1; } set { _Field1 = value; } }
        public string Field15 { get { return _Field15; } set { _Field15 = value; } }
        public string Sex { get { return _Sex; } set { _Sex = value; } }
        public string Age { get { return _Age; } set { _Age = value; } }
        public string Bscode { get { return _Bscode; } set { _Bscode = value; } }
    }
}
