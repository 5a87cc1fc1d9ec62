/*
 * Stores one record's values in simple properties backed by private fields. An instance is created
 * empty or from an IDataReader, and in the second case all field filling is done by SetProperties.
 */
namespace lanviNix
{
    using ConvenientLib.Common.Sqls;
    using System.Data;
    using System.Dynamic;


    public class OnDutyToModel
    {
        private long _Auto = default;
        private string _Id = default;
        private string _Name = default;
        private string _Ymd = default;
        private string _Ingye = default;
        private string _Indate = default;
        private string _Dc = default;
        private string _Etc1 = default;
        private string _Etc2 = default;
        private string _Etc3 = default;
        private string _Etc4 = default;
        private string _Etc5 = default;

        /// <summary>
        /// Every accessor only reads or writes its field, so assigning null or empty strings is
        /// accepted without complaint.
        /// </summary>
        public long Auto { get => _Auto; set => _Auto = value; }
        public string Id { get => _Id; set => _Id = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string Ymd { get => _Ymd; set => _Ymd = value; }
        public string Ingye { get => _Ingye; set => _Ingye = value; }
        public string Indate { get => _Indate; set => _Indate = value; }
        public string Dc { get => _Dc; set => _Dc = value; }
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Etc4 { get => _Etc4; set => _Etc4 = value; }
        public string Etc5 { get => _Etc5; set => _Etc5 = value; }



        /// <summary>
        /// Gives an instance with null strings and Auto 0, ready for manual filling.
        /// </summary>
        public OnDutyToModel()
        {
        }

        public OnDutyToModel(IDataReader dr)
        {
            // This constructor itself does not call Read on the reader.
            this.SetProperties(dr);
        }

    }
}
