/*
 * Loads the ondutylist rows whose odl_odauto equals the given number from the WSREC.DBDir
 * database, one OnDutyListModel per row.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class OnDutyListRepository {
        public OnDutyListRepository() {
        }
        /// <summary>
        /// Because odAuto is a long, the text written into the query holds only digits and an
        /// optional sign. No matching rows give an empty list.
        /// </summary>
        public static List<OnDutyListModel> GetListByOpAuto(long odAuto) {
            List<OnDutyListModel> returnValue;
            var                   query = $"\r\nSELECT * FROM ondutylist\r\nWHERE odl_odauto = {odAuto}";
            using (var dr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir)) {
                var list = new List<OnDutyListModel>();
                while (dr.Read()) {
                    list.Add(new OnDutyListModel(dr));
                }

                returnValue = list;
            }

            return returnValue;
        }
    }
}
