/*
 * Reads the sknames entries for one code dated on or before ymd and returns them newest first. The
 * shared modCommon.myCon is switched to WSREC.DBDir before the Dapper query, so the switch also
 * affects later users of that connection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using ConvenientLib.Common.Utils;
using Dapper;
using lanviNix;

namespace lanviNix
{

    public class SkNamesRepository
    {
        public SkNamesRepository()
        {
        }

        public static IEnumerable<SkNamesModel2> GetYmdDescModels(string code, string ymd)
        {
            try
            {
                modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
                var result = modCommon.myCon.Query<SkNamesModel2>($@"
SELECT skn_ymd ymd, skn_kormyung kormyung, skn_engmyung engmyung 
FROM sknames 
WHERE skn_code = @code
AND skn_ymd <= @ymd ",
                                                         new { code, ymd });
                // The rows are sorted by Ymd in memory after the query. Any exception is logged
                // and yields an empty sequence instead of being thrown.
                return result.OrderByDescending(x => x.Ymd);
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
                return Enumerable.Empty<SkNamesModel2>();
            }
        }
    }

}
