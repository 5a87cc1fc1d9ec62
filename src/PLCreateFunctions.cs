/*
 * Defines two MySQL stored functions over the bsh table. Each method sends a script that drops any
 * existing copy and creates the function again, through modCommon.My_EXECUTE. usf_bsh_latestdata
 * packs bsh_bscode and bsh_jinchal of the newest matching bsh row into one pipe-joined string.
 * usf_bsh_conv takes such a string apart again by key.
 */
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class PLCreateFunctions
    {
        #region usf_bsh_latestdata
        public static void UsfBshLatestData()
        {
            // When ibymd is null or empty, rows with bsh_ibymd up to ymd qualify; otherwise
            // bsh_ibymd must equal ibymd. If no row matches, bshvalue stays NULL and NULL is
            // returned.
            string template = @"
DROP FUNCTION IF EXISTS usf_bsh_latestdata;
CREATE FUNCTION IF NOT EXISTS usf_bsh_latestdata(chart VARCHAR(8), ymd VARCHAR(8), ibymd VARCHAR(8))
returns VARCHAR(12)
BEGIN 
  DECLARE bshvalue VARCHAR(12);
  
  IF IFNULL(ibymd, '') = '' THEN
    SELECT CONCAT(IFNULL(bsh_bscode, ''), '|', IFNULL(bsh_jinchal, '')) INTO bshvalue
    FROM bsh 
    WHERE bsh_chart = chart 
    AND bsh_ymd <= ymd 
    AND bsh_ibymd <= ymd 
    ORDER BY bsh_ymd DESC LIMIT 1;
  ELSE
    SELECT CONCAT(IFNULL(bsh_bscode, ''), '|', IFNULL(bsh_jinchal, '')) INTO bshvalue
    FROM bsh 
    WHERE bsh_chart = chart 
    AND bsh_ymd <= ymd 
    AND bsh_ibymd = ibymd
    ORDER BY bsh_ymd DESC LIMIT 1;  
  END IF;
    
  RETURN bshvalue;
END";
            modCommon.My_EXECUTE(modCommon.myCon, template, modCommon.WSREC.DBDir);
        }
        #endregion

        #region usf_bsh_conv
        public static void UsfBshConv()
        {
            // Example: key 'jinchal' upper-cases to index 2, and SUBSTRING_INDEX('A1|B2','|',2)
            // followed by -1 gives 'B2'. Any other key leaves index NULL, which makes data NULL,
            // so the function returns ''.
            string template = @"
DROP FUNCTION IF EXISTS usf_bsh_conv;
CREATE FUNCTION IF NOT EXISTS usf_bsh_conv(`key` VARCHAR(10), `value` VARCHAR(12))
RETURNS VARCHAR(9)
BEGIN 
  DECLARE `data` VARCHAR(9);
  DECLARE `index` INT;
  
  SET `key` = UPPER(`key`);
  
  IF `key` = 'BSCODE' THEN
    SET `index` = 1;
  ELSEIF `key` = 'JINCHAL' THEN
    SET `index` = 2;
  END IF;
  
  SET `data` =  SUBSTRING_INDEX(SUBSTRING_INDEX(`value`, '|', `index`), '|', -1);
	   
  IF `data` IS NULL THEN
    return '';
  END IF;
  return `data`;
END";
            modCommon.My_EXECUTE(modCommon.myCon, template, modCommon.WSREC.DBDir);
        }
        #endregion
    }
}
