/*
 * Holds one record as get/set properties over private fields, with no logic beyond storing and
 * returning values. Instances come either empty or from an IDataReader, in which case the
 * constructor only hands the reader to SetProperties.
 */
namespace lanviNix
{
    using ConvenientLib.Common.Sqls;
    using System.Data;
    using System.Dynamic;


    public class OnDutyModel
    {
        private long _Auto = default;
        private string _Id = default;
        private string _Name = default;
        private string _Ymd = default;
        private string _Time = default;
        private string _Eymd = default;
        /// <summary>
        /// Ymd/Time and Eymd/Etime are separate strings; nothing here checks that the second pair
        /// follows the first or that either pair is set.
        /// </summary>
        private string _Etime = default;
        private string _Tki = default;
        private string _Ingye = default;
        private string _Dc = default;
        private string _Etc1 = default;
        private string _Etc2 = default;
        private string _Etc3 = default;
        private string _Etc4 = default;
        private string _Etc5 = default;

        public long Auto { get => _Auto; set => _Auto = value; }
        public string Id { get => _Id; set => _Id = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string Ymd { get => _Ymd; set => _Ymd = value; }
        public string Time { get => _Time; set => _Time = value; }
        public string Eymd { get => _Eymd; set => _Eymd = value; }
        public string Etime { get => _Etime; set => _Etime = value; }
        public string Tki { get => _Tki; set => _Tki = value; }
        public string Ingye { get => _Ingye; set => _Ingye = value; }
        public string Dc { get => _Dc; set => _Dc = value; }
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Etc4 { get => _Etc4; set => _Etc4 = value; }
        public string Etc5 { get => _Etc5; set => _Etc5 = value; }



        /// <summary>
        /// Leaves all strings null and Auto at 0 until properties are assigned.
        /// </summary>
        public OnDutyModel()
        {
        }

        public OnDutyModel(IDataReader dr)
        {
            // Delegates all population to the SetProperties extension method; the reader's
            // position and lifetime stay under the caller's control.
            this.SetProperties(dr);
        }

    }
}
