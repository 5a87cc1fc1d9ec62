/*
 * Creates MySQL triggers, a function and a procedure in the configured database. Together they
 * keep bh_latest holding, for each chart, the bh_auto of that chart's bh row with the greatest
 * bh_chymd. The insert, update and delete triggers on bh each call usp_bh_latest_ins_del for the
 * affected chart. That procedure asks usf_bh_get_auto for the newest row, then either writes it
 * into bh_latest or removes the chart's bh_latest row when no bh rows remain.
 */
namespace lanviNix
{
    public class BhLatestPLCreator
    {
        /// <summary>
        /// Runs after each inserted bh row. IF NOT EXISTS leaves any existing trigger of this name
        /// unchanged.
        /// </summary>
        public static void TraBhInsToBhLatest()
        {
            string contents = "\r\nCREATE TRIGGER IF NOT EXISTS tra_bh_ins_to_bh_latest\r\nAFTER INSERT ON bh\r\nFOR EACH ROW\r\nBEGIN\r\n\tCALL usp_bh_latest_ins_del(NEW.bh_chart);\r\nEND";
            modCommon.My_EXECUTE(modCommon.myCon, contents, modCommon.WSREC.DBDir);
        }
        public static void TraBhUdtToBhLatest()
        {
            // Both OLD.bh_chart and NEW.bh_chart are refreshed, so an update that moves a row to
            // another chart keeps both charts current. The older trigger is dropped first, as
            // CREATE TRIGGER IF NOT EXISTS would keep it.
            modCommon.My_EXECUTE(modCommon.myCon, "DROP TRIGGER IF EXISTS tra_bh_udt_to_bh_latest", modCommon.WSREC.DBDir);
            string contents = "\r\nCREATE TRIGGER IF NOT EXISTS tra_bh_udt_to_bh_latest\r\nAFTER UPDATE ON bh\r\nFOR EACH ROW\r\nBEGIN\r\n\tCALL usp_bh_latest_ins_del(OLD.bh_chart);\r\n\tIF NOT (NEW.bh_chart <=> OLD.bh_chart) THEN\r\n\t\tCALL usp_bh_latest_ins_del(NEW.bh_chart);\r\n\tEND IF;\r\nEND";
            modCommon.My_EXECUTE(modCommon.myCon, contents, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// After a delete, the chart is recomputed from the rows that remain. Deleting a chart's
        /// last row removes its bh_latest entry.
        /// </summary>
        public static void TraBhDelToBhLatest()
        {
            string contents = "\r\nCREATE TRIGGER IF NOT EXISTS tra_bh_del_to_bh_latest\r\nAFTER DELETE ON bh\r\nFOR EACH ROW\r\nBEGIN\r\n\tCALL usp_bh_latest_ins_del(OLD.bh_chart);\r\nEND";
            modCommon.My_EXECUTE(modCommon.myCon, contents, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// The function returns NULL when the chart has no bh rows, because the subquery then
        /// yields no row. If two rows share the highest bh_chymd, the row picked is whichever LIMIT
        /// 1 returns.
        /// </summary>
        public static void UsfBhGetAuto()
        {
            string contents = "\r\nCREATE FUNCTION IF NOT EXISTS usf_bh_get_auto(chart VARCHAR(8))\r\nRETURNS BIGINT\r\nBEGIN\r\n\tDECLARE bhauto BIGINT;\r\n\tSET bhauto = (SELECT bh_auto FROM bh\r\n\t\t\t\t\t  WHERE bh_chart = chart\r\n\t\t\t\t\t  ORDER BY bh_chymd DESC LIMIT 1);\r\n\treturn bhauto;\r\nEND";
            modCommon.My_EXECUTE(modCommon.myCon, contents, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// Example: chart rows dated A and then later B store the auto of the B row. After both
        /// rows are deleted, bh_latest loses that chart's row.
        /// </summary>
        public static void UspBhLatestInsDel()
        {
            string contents = "\r\nCREATE PROCEDURE IF NOT EXISTS usp_bh_latest_ins_del(chart VARCHAR(8))\r\nBEGIN\r\n\tDECLARE bhauto BIGINT;\r\n\t\r\n\tSET bhauto = usf_bh_get_auto(chart);\r\n\tIF bhauto IS NULL THEN\r\n\t\tDELETE FROM bh_latest WHERE bh_chart = chart;\t\t\r\n\tELSE\r\n\t\tREPlACE INTO bh_latest(bh_chart, bh_auto) VALUES (chart, bhauto);\t\t\r\n\tEND IF;\r\nEND";
            modCommon.My_EXECUTE(modCommon.myCon, contents, modCommon.WSREC.DBDir);
        }
    }
}
