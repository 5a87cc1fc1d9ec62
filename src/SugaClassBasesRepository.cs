/*
 * Reads and writes sugaclassbases rows in the cs2002 database through the modCommon Dapper
 * helpers. Find lists subclass rows under a given gubun and lclass. FindBySClass and Delete are
 * fixed to gubun '2' and lclass '00'. Save writes any combination of values.
 */
using cspModels.Cs2002;
using Dapper;
using System.Collections.Generic;
using static lanviNix.modCommon;

namespace lanviNix
{

    public class SugaClassBasesRepository
    {
        public SugaClassBasesRepository()
        {
        }

        public static List<SugaClassBases> Find(string gubun, string lClass)
        {
            // Rows with an empty scb_sclass are excluded. Results sort by scb_sclass, then by
            // scb_sclassname.
            var sql =
@"SELECT * FROM sugaclassbases 
                         WHERE scb_gubun = @Gubun 
                           AND scb_lclass = @LClass 
                           AND scb_sclass <> ''
                         ORDER BY scb_sclass, scb_sclassname";

            return (List<SugaClassBases>)DpQuery<SugaClassBases>(myCon, sql, new { Gubun = gubun, LClass = lClass }, "cs2002");
        }

        public static SugaClassBases FindBySClass(string sClass)
        {
            var sql =
@"SELECT * FROM sugaclassbases 
                         WHERE scb_gubun = '2' 
                           AND scb_lclass = '00' 
                           AND scb_sclass = @SClass";

            // Only rows under gubun '2' and lclass '00' are searched, so an sClass saved under
            // other values is not found here.
            return DpQueryFirst<SugaClassBases>(myCon, sql, new { SClass = sClass }, "cs2002");
        }

        public static void Save(SugaClassBases suga)
        {
            var sql =
@"REPLACE INTO sugaclassbases
        (scb_gubun, scb_lclass, scb_mclass, scb_sclass, scb_lclassname, scb_mclassname, scb_sclassname, scb_etc1, scb_etc2, scb_etc3)
       VALUES
        (@Gubun, @LClass, @MClass, @SClass, @LClassName, @MClassName, @SClassName, @Etc1, @Etc2, @Etc3)";

            // REPLACE INTO overwrites a row that clashes on a unique key. Parameters bind from
            // suga's like-named properties.
            DpExecute(myCon, sql, suga, "cs2002");
        }

        public static int Delete(string sClass)
        {
            var sql =
@"DELETE FROM sugaclassbases
        WHERE scb_gubun  = @Gubun
          AND scb_lclass = @LClass
          AND scb_sclass = @SClass
";

            // The delete matches the same fixed gubun and lclass as FindBySClass. The method
            // returns whatever DpExecute returns.
            return DpExecute(myCon, sql, new { Gubun = "2", LClass = "00", SClass = sClass }, "cs2002");
        }
    }

}
