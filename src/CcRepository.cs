/*
 * Builds a flattened tree of cc nodes for one cc_gubun, optionally filtered by cc_jinchal. It
 * reads the distinct (bunryu, etc2, etc3) combinations in sorted order. Before each row it adds
 * any missing parent nodes: first a bunryu-only node, then a bunryu+etc2 node. Because the rows
 * are sorted, the parents appear directly ahead of their children in the returned list.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace lanviNix
{
    public class CcRepository
    {
        public CcRepository()
        {
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static List<CcModel> GetCCNodes(string gubun, string jinchal)
        {
            List<CcModel> ccList;
            string query = $"\r\nSELECT cc_bunryu, cc_etc2, cc_etc3 FROM cc\r\nWHERE cc_gubun = '{EscapeSql(gubun)}' ";

            // When the all-symptom exclusion is on, rows with jinchal '00' are removed. A
            // jinchal filter then narrows the remaining rows.
            if (modCommon.BaseListR.진료실.전체증상제외)
            {
                query += " AND cc_jinchal <> '00' ";
            }

            if (!string.IsNullOrWhiteSpace(jinchal))
            {
                query += $"\r\nAND cc_jinchal = '{EscapeSql(jinchal)}'";
            }

            query += "\r\nGROUP BY cc_bunryu, cc_etc2, cc_etc3\r\nORDER BY cc_bunryu, cc_etc2, cc_etc3";

            using (var reader = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                // The list is created before reading, so an empty result returns an empty list,
                // not null.
                ccList = new List<CcModel>();

                while(reader.Read())
                {
                    var cc = new CcModel(reader);

                    // GroupIndex comes from CcModel and sets the depth. Value 2 ensures both
                    // parent nodes and then adds the row. Value 1 ensures the bunryu node and then
                    // adds the row. Value 0 only ensures the bunryu node. Any other value adds
                    // nothing.
                    switch (cc.GroupIndex)
                    {
                        case 2:
                            // Example: two group-2 rows (A,x,1) and (A,x,2) give [A], [A,x],
                            // (A,x,1), (A,x,2), because both parent nodes already exist when the
                            // second row arrives.
                            if(!ccList.Exists(x => x.Bunryu == cc.Bunryu && string.IsNullOrWhiteSpace(x.Etc2) && string.IsNullOrWhiteSpace(x.Etc3))){                            
                                ccList.Add(new CcModel { Bunryu = cc.Bunryu });
                            }

                            if(!ccList.Exists(x => x.Bunryu == cc.Bunryu && x.Etc2 == cc.Etc2 && string.IsNullOrWhiteSpace(x.Etc3))){                            
                                ccList.Add(new CcModel {Bunryu = cc.Bunryu, Etc2 = cc.Etc2 });
                            }

                            // The row itself is added without a duplicate check. GROUP BY already
                            // makes each combination unique.
                            ccList.Add(cc);                            
                            break;
                        case 1:
                            if(!ccList.Exists(x => x.Bunryu == cc.Bunryu && string.IsNullOrWhiteSpace(x.Etc2) && string.IsNullOrWhiteSpace(x.Etc3))){                            
                                ccList.Add(new CcModel { Bunryu = cc.Bunryu });
                            }

                            ccList.Add(cc);                            
                            break;
                        case 0:
                            if(!ccList.Exists(x => x.Bunryu == cc.Bunryu && string.IsNullOrWhiteSpace(x.Etc2) && string.IsNullOrWhiteSpace(x.Etc3))){                            
                                ccList.Add(new CcModel { Bunryu = cc.Bunryu });
                            }
                            break;
                    }
                }
            }

            return ccList;
        }
    }
}
