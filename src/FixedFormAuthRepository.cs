/*
 * Looks up the single fixedformauth row that matches an id and a form code. Both values are
 * escaped before they are spliced into the SQL text.
 */
using cspModels;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class FixedFormAuthRepository : IFixedFormAuthRepository
    {
        public FixedFormAuthModel GetAuth(string id, string formCode)
        {
            string sql = $@"
SELECT * FROM fixedformauth
WHERE ffa_id = '{Esc(id)}'
AND ffa_formcode = '{Esc(formCode)}'";

            return modCommon.MyQueryOne<FixedFormAuthModel>(sql, modCommon.WSREC.DBDir);
        }

        private static string Esc(string value) => MySqlHelper.EscapeString(value ?? "");
    }
}
