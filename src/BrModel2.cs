/*
 * Carries eight string values in private fields exposed through unchecked get/set properties. It
 * has only a parameterless constructor, so callers create it empty and assign each property
 * themselves.
 */
namespace lanviNix
{

    public class BrModel2
    {
        #region Instance Variables/Field

        private string _Code;
        private string _Myung;
        private string _Username;
        private string _Mcode;
        private string _Toyak;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;

        #endregion

        #region constructors

        /// <summary>
        /// Nothing is initialized here, and this type is not filled from a data reader the way the
        /// other models are; every field stays null until a caller assigns it.
        /// </summary>
        public BrModel2()
        {
        }
        #endregion

        #region 속성

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string Myung
        {
            get { return _Myung; }
            set { _Myung = value; }
        }

        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        public string Mcode
        {
            get { return _Mcode; }
            set { _Mcode = value; }
        }

        public string Toyak
        {
            get { return _Toyak; }
            set { _Toyak = value; }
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
    }

}
