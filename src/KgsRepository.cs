/*
 * Maintains kgs table rows through Dapper-style parameterised statements run via modCommon. Delete
 * and Save target the WSREC.DBDir database, while Update and Find name cs2002 directly.
 */
namespace lanviNix;

using System.Collections.Generic;
using System.Linq;

using cspModels.Cs2002;

public class KgsRepository
{
    public KgsRepository()
    {
        
    }

    public static void Delete(string ysCode)
    {
        string sql = " DELETE FROM kgs WHERE gs_code = @ysCode ";
        modCommon.DpExecute(modCommon.myCon, sql, new { ysCode }, modCommon.WSREC.DBDir);
    }

    /// <summary>
    /// REPLACE INTO replaces any row with a conflicting key in full, and gs_etc4 and gs_etc5 are
    /// always written as empty strings. The method returns 0 in every case.
    /// </summary>
    public static long Save(KgsModel kgs)
    {
        string sql = """ 

REPLACE INTO kgs( 
gs_code, gs_dup, gs_subcode, gs_midcode, gs_myung, gs_submyung, gs_link, gs_jungsang, 
gs_malehigh, gs_malelow, gs_femalehigh, gs_femalelow, gs_childhigh, gs_childlow, gs_equipno, gs_danwi,
gs_sampletype, gs_labs, gs_bartype, gs_statcode, gs_chamgo, gs_username, gs_etc1, gs_etc2, gs_etc3, gs_tat, gs_etc4, gs_etc5 ) 
VALUES ( 
@Code, @Dup, @Subcode, @Midcode, @Myung, @Submyung, @Link, @Jungsang, 
@Malehigh, @Malelow, @Femalehigh, @Femalelow, @Childhigh, @Childlow, @Equipno, @Danwi,
@Sampletype, @Labs, @Bartype, @Statcode, @Chamgo, @Username, @Etc1, @Etc2, @Etc3, @TAT, '', '' 
)
""";

        modCommon.DpExecute(modCommon.myCon, sql, kgs, modCommon.WSREC.DBDir);

        return 0;
    }

    /// <summary>
    /// Changes only gs_tat, on the row identified by code, subcode and dup.
    /// </summary>
    public static void Update(Kgs kgs)
    {
        var sql = """
UPDATE kgs Set
gs_tat = @Tat
WHERE gs_code = @Code 
AND gs_subcode = @Subcode 
AND gs_dup = @Dup 
""";

        modCommon.DpExecute(modCommon.myCon, sql, kgs, "cs2002");
    }

    /// <summary>
    /// The same update as the single overload, with the whole list passed to DpExecute as
    /// parameters.
    /// </summary>
    public static void Update(List<Kgs> kgsList)
    {
        var sql = """
UPDATE kgs Set
gs_tat = @Tat
WHERE gs_code = @Code 
AND gs_subcode = @Subcode 
AND gs_dup = @Dup 
""";

        modCommon.DpExecute(modCommon.myCon, sql, kgsList, "cs2002");
    }

    /// <summary>
    /// Returns every kgs row whose gs_code is not empty.
    /// </summary>
    public static List<Kgs> Find()
    {
        var sql = """
SELECT * FROM cs2002.kgs 
WHERE gs_code <> ''
""";

        return modCommon.DpQuery<Kgs>(modCommon.myCon, sql, null, "cs2002").ToList();
    }
}
