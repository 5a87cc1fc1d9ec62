/*
 * Holds one record of string values and one long, each a plain field behind an unchecked get/set
 * pair, so nulls and strings of any length pass through unchanged. Its only constructor takes an
 * IDataReader and hands the instance to DataReaderEx.SetProperties. Two read-only strings, Chart
 * and PresYmd, are not stored at all: they are cut from fixed positions of Key on every read, so
 * they always follow Key's current value.
 */
namespace lanviNix
{
    public class BlwaitModel
    {
        private string _Ymd;
        public string Ymd
        {
            get { return _Ymd; }
            set { _Ymd = value; }
        }

        private string _Barno;
        public string Barno
        {
            get { return _Barno; }
            set { _Barno = value; }
        }

        /// <summary>
        /// Gdauto is a long value type, so it reads 0 when never assigned, while every string
        /// property reads null until set.
        /// </summary>
        private long _Gdauto;
        public long Gdauto
        {
            get { return _Gdauto; }
            set { _Gdauto = value; }
        }

        private string _Chk;
        public string Chk
        {
            get { return _Chk; }
            set { _Chk = value; }
        }

        private string _End;
        public string End
        {
            get { return _End; }
            set { _End = value; }
        }

        private string _Bartype;
        public string Bartype
        {
            get { return _Bartype; }
            set { _Bartype = value; }
        }

        private string _Sampletype;
        public string Sampletype
        {
            get { return _Sampletype; }
            set { _Sampletype = value; }
        }

        private string _Midcode;
        public string Midcode
        {
            get { return _Midcode; }
            set { _Midcode = value; }
        }

        private string _Labs;
        public string Labs
        {
            get { return _Labs; }
            set { _Labs = value; }
        }

        private string _Suname;
        public string Suname
        {
            get { return _Suname; }
            set { _Suname = value; }
        }

        private string _Sex;
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        private string _Nai;
        public string Nai
        {
            get { return _Nai; }
            set { _Nai = value; }
        }

        private string _Jumin;
        public string Jumin
        {
            get { return _Jumin; }
            set { _Jumin = value; }
        }

        /// <summary>
        /// Key is the sole source for Chart and PresYmd below; reassigning it changes both on their
        /// next read, and both depend on Key keeping its content at the positions they slice.
        /// </summary>
        private string _Key;
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        private string _Beginymd;
        public string Beginymd
        {
            get { return _Beginymd; }
            set { _Beginymd = value; }
        }

        private string _Begintime;
        public string Begintime
        {
            get { return _Begintime; }
            set { _Begintime = value; }
        }

        private string _Finishymd;
        public string Finishymd
        {
            get { return _Finishymd; }
            set { _Finishymd = value; }
        }

        private string _Finishtime;
        public string Finishtime
        {
            get { return _Finishtime; }
            set { _Finishtime = value; }
        }

        private string _Username;
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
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

        /// <summary>
        /// Mid takes a 1-based start and does not throw on short input: it returns characters 6
        /// through 13 of Key, so a 10-character Key yields only its last 5 characters and a Key of
        /// 5 or fewer characters yields an empty string.
        /// </summary>
        public string Chart { get => Microsoft.VisualBasic.Strings.Mid(this.Key, 6, 8); }
        /// <summary>
        /// The same slicing at characters 21 through 28: a 24-character Key gives 4 characters, and
        /// any Key shorter than 21 characters gives an empty string.
        /// </summary>
        public string PresYmd { get => Microsoft.VisualBasic.Strings.Mid(this.Key, 21, 8); }
        /// <summary>
        /// No parameterless constructor exists, so the type can only be built from a reader; every
        /// value comes from what DataReaderEx.SetProperties assigns from dr, and any property it
        /// leaves alone keeps its default of null or 0.
        /// </summary>
        public BlwaitModel(System.Data.IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
    }

}
