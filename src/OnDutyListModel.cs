/*
 * Carries one row's values as get/set properties over private fields. It can be built empty and
 * filled by hand, or built from an IDataReader, where populating the fields is left entirely to
 * SetProperties.
 */
namespace lanviNix
{
    using ConvenientLib.Common.Sqls;
    using System.Data;
    using System.Dynamic;


    public class OnDutyListModel
    {
        /// <summary>
        /// The `default` initialisers leave every string null and both long ids at 0 until
        /// something assigns them.
        /// </summary>
        private long _Auto = default;
        private long _Odauto = default;
        private string _Gubun = default;
        private string _Chart = default;
        private string _Ymd = default;
        private string _Time = default;
        private string _Weibgu = default;
        private string _Ibymd = default;
        private string _Text = default;
        private string _Dc = default;
        private string _Etc1 = default;
        private string _Etc2 = default;
        private string _Etc3 = default;
        private string _Etc4 = default;
        private string _Etc5 = default;

        public long Auto { get => _Auto; set => _Auto = value; }
        public long Odauto { get => _Odauto; set => _Odauto = value; }
        public string Gubun { get => _Gubun; set => _Gubun = value; }
        public string Chart { get => _Chart; set => _Chart = value; }
        public string Ymd { get => _Ymd; set => _Ymd = value; }
        public string Time { get => _Time; set => _Time = value; }
        public string Weibgu { get => _Weibgu; set => _Weibgu = value; }
        public string Ibymd { get => _Ibymd; set => _Ibymd = value; }
        public string Text { get => _Text; set => _Text = value; }
        public string Dc { get => _Dc; set => _Dc = value; }
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Etc4 { get => _Etc4; set => _Etc4 = value; }
        public string Etc5 { get => _Etc5; set => _Etc5 = value; }



        /// <summary>
        /// Leaves every field at its default, for callers that fill the properties one by one or
        /// with an object initializer.
        /// </summary>
        public OnDutyListModel()
        {
        }

        public OnDutyListModel(IDataReader dr)
        {
            // SetProperties is not defined on this class, so it is an extension method; this
            // constructor itself neither advances nor closes the reader.
            this.SetProperties(dr);
        }

    }
}
