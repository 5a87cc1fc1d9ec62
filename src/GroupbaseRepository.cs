/*
 * Loads every groupbase row in section 20 with index 0, ordered by group, and returns them as a
 * lookup keyed by the (Gubun, Group) pair.
 */
using cspModels;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class GroupbaseRepository
    {
        public static ILookup<(string Gubun, string Group), GroupbaseModel> GetPsyGroupNameLookup()
        {
            string strSql = @"
SELECT gb_gubun, gb_group, gb_groupname FROM groupbase
WHERE gb_section = '20' 
AND gb_index = '0' 
ORDER BY gb_group";

            using MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir);
            List<GroupbaseModel> groupbaseModels = new List<GroupbaseModel>();
            while (Reader.Read())
            {
                var groupbaseModel = new GroupbaseModel(Reader);
  
                groupbaseModels.Add(groupbaseModel);
            }

            // The list is fully read before the reader is disposed. A key with no rows yields an
            // empty sequence, and rows under one key keep query order.
            return groupbaseModels.ToLookup(x => (x.Gubun, x.Group));
        }
    }
}
