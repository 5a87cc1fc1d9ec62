/*
 * PLManagerBase runs a creation action only when the saved version of a named function, procedure
 * or trigger is missing or lower than the requested version. Its constructor loads one lookup of
 * saved PLVersion records and builds a PLVersionManagement for each type from it. Create picks the
 * manager for the type, compares versions, runs the action and then saves the new version.
 * PLCreateProcedures drops and recreates three procedures in the "interface" database: two insert
 * device readings into intfresult, and one reads a chart number and name from cs2002.wj.
 */
using System;
using System.Linq;

namespace lanviNix
{
    public abstract class PLManagerBase
    {
        /// <summary>
        /// Loaded once in the constructor and shared by all three managers.
        /// </summary>
        private ILookup<string, PLVersion> plvLookup;
        private PLVersionManagement usfManagement;
        private PLVersionManagement traManagement;
        private PLVersionManagement uspcManagement;

        /// <summary>
        /// Returns null for an unlisted type. Create calls a method on the result, so an unlisted
        /// type throws there.
        /// </summary>
        private PLVersionManagement GetPLVersionManagement(PLType type)
        {
            switch (type)
            {
                case PLType.Function:
                    return usfManagement;
                case PLType.Procedure:
                    return uspcManagement;
                case PLType.Trigger:
                    return traManagement;
                default:
                    return null;
            }
        }

        public PLManagerBase()
        {
            plvLookup = PLVersion.GetLookupOfKey();

            usfManagement = new PLVersionManagement(plvLookup, PLType.Function);
            traManagement = new PLVersionManagement(plvLookup, PLType.Trigger);
            uspcManagement = new PLVersionManagement(plvLookup, PLType.Procedure);
        }

        protected void Create(PLType type, string name, int version, Action action)
        {
            var memo = GetPLVersionManagement(type);
            var plVersion = memo.FindPlVersion(name);

            // Example: with version 3 saved, a request for 4 runs the action, while a request for
            // 3 skips it.
            if ((!memo.ExistName(name)) || plVersion.Version < version)
            {
                action();
                // The version is saved only after the action returns. If the action throws,
                // nothing is recorded and the next call tries again.
                plVersion.SaveVersion(version);
            }
        }
    }

    public class PLCreateProcedures
    {
        public PLCreateProcedures()
        {
        }

        public static void SP_INSERT_BP()
        {
            string query = @"
    CREATE PROCEDURE IF NOT EXISTS SP_INSERT_BP (
	    IN `p_userid` VARCHAR(50),
			IN `p_datetimes` VARCHAR(50),
			IN `p_sbp` INT,
			IN `p_dbp` INT,
			IN `p_hr` INT,
			IN `p_devicenum` VARCHAR(50)
			)
		BEGIN
			INSERT INTO intfresult 
      ( ir_auto, ir_chart, ir_index, ir_value1, ir_value2, ir_value3, ir_devicenum, ir_indate ) 
      VALUES 
      ( NULL, p_userid, 'BP', p_sbp, p_dbp, p_hr, p_devicenum, p_datetimes);
		END";

            // The procedure is dropped first because CREATE ... IF NOT EXISTS would keep an older
            // body in place.
            modCommon.My_EXECUTE(modCommon.myCon, "DROP PROCEDURE IF EXISTS SP_INSERT_BP", "interface");
            modCommon.My_EXECUTE(modCommon.myCon, query, "interface");
        }

        public static void SP_INSERT_BSM()
        {
            string query = @"
    CREATE PROCEDURE IF NOT EXISTS SP_INSERT_BSM (
	    IN `p_userid` VARCHAR(50),
			IN `p_datetimes` VARCHAR(50),
			IN `p_ht` FLOAT,
	    IN `p_wt` FLOAT,
	    IN `p_bmi` FLOAT,
			IN `p_devicenum` VARCHAR(50)
			)
		BEGIN
			INSERT INTO intfresult 
      ( ir_auto, ir_chart, ir_index, ir_value1, ir_value2, ir_value3, ir_devicenum, ir_indate ) 
      VALUES 
      ( NULL, p_userid, 'BSM', p_ht, p_wt, p_bmi, p_devicenum, p_datetimes);
		END";

            modCommon.My_EXECUTE(modCommon.myCon, "DROP PROCEDURE IF EXISTS SP_INSERT_BSM", "interface");
            modCommon.My_EXECUTE(modCommon.myCon, query, "interface");
        }

        public static void SP_SELECT_NAME()
        {
            // LPAD pads the keyword on the left with '0' to eight characters, so '123' matches
            // chart '00000123'. LPAD also cuts longer keywords down to eight characters.
            string query = @"
    CREATE PROCEDURE IF NOT EXISTS SP_SELECT_NAME (
	   IN  `p_keyword` VARCHAR(50)
      )
    BEGIN 
      SELECT wj_chart, wj_suname 
      FROM cs2002.wj 
      WHERE wj_chart = LPAD(p_keyword, 8, '0');
    END";

            modCommon.My_EXECUTE(modCommon.myCon, "DROP PROCEDURE IF EXISTS SP_SELECT_NAME", "interface");
            modCommon.My_EXECUTE(modCommon.myCon, query, "interface");
        }
    }
}
