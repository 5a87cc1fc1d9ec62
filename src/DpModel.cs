/*
 * Maps one row of the dp table to a struct and carries the write and lookup queries for that
 * table. Instances are filled either from a DataRow through the constructor or from a data reader
 * through a reflection-style helper in the static lookups. Save and Delete act on the row
 * identified by the instance's gubun and code pair. Every query escapes its inputs with
 * MySqlHelper.EscapeString and substitutes an empty string for null.
 */
using ConvenientLib.Common.Sqls;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;


namespace lanviNix
{
    public struct DpModel
    {
        public string gubun;
        public string code;
        public string yoyangkiho;
        public string myung;
        public string chamgo;
        public string autoseek;
        public string homepage;
        public string id;
        public string password;
        public string etc1;
        public string etc2;
        public string etc3;


        /// <summary>
        /// Missing columns and database nulls both become empty trimmed strings, so a model built
        /// here never has null fields.
        /// </summary>
        public DpModel(DataRow dRc)
        {
            Func<string, object> c = colNm => (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            Func<object, object> dbNull = (data) => (Information.IsDBNull(data) == false) ? data : null;

            gubun = (c("dp_gubun") + "").Trim();
            code = (c("dp_code") + "").Trim();
            yoyangkiho = (c("dp_yoyangkiho") + "").Trim();
            myung = (c("dp_myung") + "").Trim();
            chamgo = (c("dp_chamgo") + "").Trim();
            autoseek = (c("dp_autoseek") + "").Trim();
            homepage = (c("dp_homepage") + "").Trim();
            id = (c("dp_id") + "").Trim();
            password = (c("dp_password") + "").Trim();
            etc1 = (c("dp_etc1") + "").Trim();
            etc2 = (c("dp_etc2") + "").Trim();
            etc3 = (c("dp_etc3") + "").Trim();
        }

        /// <summary>
        /// Inserts the row, or updates the number and name of the row with the same key; its other
        /// columns (chamgo, homepage, id, password, the etc fields) are kept.
        /// </summary>
        public void Save()
        {
            // Null fields are stored as empty strings, not as SQL NULL.
            string query = $@"
INSERT INTO dp(
  dp_gubun, dp_code, dp_yoyangkiho, dp_myung
) VALUES (
  '{MySqlHelper.EscapeString(gubun ?? string.Empty)}', '{MySqlHelper.EscapeString(code ?? string.Empty)}', '{MySqlHelper.EscapeString(yoyangkiho ?? string.Empty)}', '{MySqlHelper.EscapeString(myung ?? string.Empty)}'
) ON DUPLICATE KEY UPDATE dp_yoyangkiho = VALUES(dp_yoyangkiho), dp_myung = VALUES(dp_myung)";
            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Removes at most the row matching this instance's gubun and code; nothing happens if none
        /// matches.
        /// </summary>
        public void Delete()
        {
            string query = $@"
DELETE FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(gubun ?? string.Empty)}'
AND dp_code = '{MySqlHelper.EscapeString(code ?? string.Empty)}'";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Works from the gubun parameter, not the instance field of the same name. The highest
        /// code plus one is padded to five digits, e.g. a maximum of 41 gives "00042". With no rows
        /// the IFNULL yields 0, giving "00001"; values past 99999 simply grow longer.
        /// </summary>
        public string GetNextCode(string gubun)
        {
            string result = string.Empty;
            string query = $@"
SELECT IFNULL(CAST(MAX(dp_code) AS INTEGER), 0) maxcode FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(gubun ?? string.Empty)}' ";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                // Falls back to 0 if the reader returns no row at all, so the result is still
                // "00001".
                result = ((Convert.ToInt32((mr.Read()) ? mr["maxcode"] : 0) + 1).ToString("D5"));
            }

            return result;
        }

        /// <summary>
        /// Returns a default struct with null fields when no row matches, so callers can't rely on
        /// empty strings here.
        /// </summary>
        public static DpModel GetModel(string dpGubun, string dpCode)
        {
            string query = $@"
SELECT * FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(dpGubun ?? string.Empty)}'
AND dp_code = '{MySqlHelper.EscapeString(dpCode ?? string.Empty)}'";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                if (mr.Read())
                {
                    DpModel model = new DpModel();
                    DataReaderEx.SetFieldsFromStruct<DpModel>(ref model, mr);
                    return model;
                }
            }
            return new DpModel();
        }

        /// <summary>
        /// Returns an empty list, not null, when the gubun has no rows.
        /// </summary>
        public static List<DpModel> GetModels(string dpGubun)
        {
            string query = $@"
SELECT * FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(dpGubun ?? string.Empty)}'";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                List<DpModel> models = new List<DpModel>();
                while (mr.Read())
                {
                    DpModel model = new DpModel();
                    DataReaderEx.SetFieldsFromStruct<DpModel>(ref model, mr);
                    models.Add(model);
                }
                return models;
            }
        }

        /// <summary>
        /// Despite its plural name, it returns only the first row the reader yields, or a default
        /// struct when none matches.
        /// </summary>
        public static DpModel GetModelsByYKiho(string gubun, string yKiho)
        {
            string query = $@"
SELECT * FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(gubun ?? string.Empty)}'
AND dp_yoyangkiho = '{MySqlHelper.EscapeString(yKiho ?? string.Empty)}' ";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                if (mr.Read())
                {
                    DpModel dp = new DpModel();
                    DataReaderEx.SetFieldsFromStruct<DpModel>(ref dp, mr);
                    return dp;
                }
            }
            return new DpModel();
        }


        /// <summary>
        /// True as soon as any row matches; duplicates don't change the result.
        /// </summary>
        public static bool YKihoExists(string gubun, string yKiho)
        {
            string query = $@"
SELECT 1 FROM dp
WHERE dp_gubun = '{MySqlHelper.EscapeString(gubun ?? string.Empty)}'
AND dp_yoyangkiho = '{MySqlHelper.EscapeString(yKiho ?? string.Empty)}' ";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                return mr.Read();
            }
        }
    }
}
