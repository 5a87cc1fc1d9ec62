/*
 * Marks bloodout rows whose bo_key starts with the given key as deleted by setting bo_dc to '1',
 * skipping rows already marked.
 */
namespace lanviNix
{
    public class BloodoutRepository
    {
        public static void Delete(string key)
        {
            var query = string.Format("UPDATE bloodout SET bo_dc = '1' WHERE bo_key LIKE '{0}%' AND bo_dc <> '1' ", modCommon.SqlStr(key));
            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }
    }
}
