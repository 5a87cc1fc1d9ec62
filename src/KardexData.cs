/*
 * Reads kardex rows from the database named by modCommon.WSREC.DBDir, maps each to a KardexModel
 * value, and forwards log writes for that table to CsLog. GetList runs one SELECT with an optional
 * extra condition, and GetModel takes its first row. The KardexModel constructor turns each kar_
 * column into a trimmed string, a number or a byte array. A model built from a row has hasData
 * set, while the default returned for no match leaves it false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using cspCalculateStructure;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class KardexData
    {
        /// <summary>
        /// Table name used both in the SELECT and in the CsLog calls, which also receive the kar
        /// column prefix.
        /// </summary>
        const string tableName = "kardex";

        public static KardexModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);

            // default(KardexModel) has null strings, zero numbers and hasData false; callers check
            // hasData, since a struct cannot be null.
            return list.Count > 0 ? list[0] : default(KardexModel);
        }

        public static List<KardexModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<KardexModel> list = new List<KardexModel>();

            string query = $@"
    SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";

            // Appended right after "WHERE 1 = 1 ", so whereQuery must start with a connector, for
            // example "AND kar_chart = '1'".
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var dTbl = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

            if (dTbl.Rows.Count > 0)
            {
                foreach (DataRow row in dTbl.Rows)
                {
                    list.Add(new KardexModel(row));
                }
            }
            ;
            dTbl.Dispose();

            return list;
        }

        /// <summary>
        /// Passes the kardex table, the kar prefix, the log kind, the id and an auto value to
        /// CsLog.SaveFromAuto.
        /// </summary>
        public static void LogSave(string logGubun, string id, long auto)
        {
            CsLog.SaveFromAuto(modCommon.WSREC.DBDir, tableName, "kar", logGubun, id, auto);
        }

        /// <summary>
        /// Same as the overload above, but passes a where condition to CsLog.Save instead of an
        /// auto value.
        /// </summary>
        public static void LogSave(string logGubun, string id, string whereQuery)
        {
            CsLog.Save(modCommon.WSREC.DBDir, tableName, "kar", logGubun, id, whereQuery);
        }
    }

    /// <summary>
    /// Holds one kardex row by value. Assigning it copies every field, but the two byte arrays stay
    /// shared references.
    /// </summary>
    public struct KardexModel
    {
        public long auto;
        public long itauto;
        public string ibymd;
        public string ymd;
        public string shift;
        public string saup;
        public string chart;
        public string yuhyung;
        public string suname;
        public string check;
        public string nai;
        public string sex;
        public string jumin;
        public string jinchal;
        public string bscode;
        public int hd;
        public string opymd;
        public int pod;
        public string opname;
        public string pasthistory;
        public string bigo;
        public string bigo2;
        public string outnurse;
        public byte[] outnursesign;
        public string innurse;
        public byte[] innursesign;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string rtf;
        public string rtf2;
        public string pastHistoryRtf;
        /// <summary>
        /// True only for models built from a DataRow; default instances leave it false.
        /// </summary>
        public bool hasData;

        public KardexModel(DataRow dRc)
        {
            // Zeroes every field first so the struct is fully assigned before the assignments
            // below run.
            this = default(KardexModel);

            // Returns null for a column the row's table lacks, so a SELECT of only some columns
            // still builds a model instead of throwing.
            Func<object, object> field = (colNm) =>
            {
                return dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? RuntimeHelpers.GetObjectValue(dRc[Conversions.ToString(colNm)]) : null;
            };
            // DBNull becomes null; any other value must be a byte array or the cast throws.
            Func<object, byte[]> byteField = (data) => Information.IsDBNull(RuntimeHelpers.GetObjectValue(data)) ? null : (byte[])data;

            // Conversions.ToLong turns the null from a missing column into 0.
            auto = Conversions.ToLong(field("kar_auto"));
            itauto = Conversions.ToLong(field("kar_itauto"));
            // Concatenating with an empty string turns null and DBNull into "" before trimming, so
            // string fields built here are never null.
            ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_ibymd"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_ymd"), "")));
            shift = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_shift"), "")));
            saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_saup"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_chart"), "")));
            yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_yuhyung"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_suname"), "")));
            check = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_check"), "")));
            nai = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_nai"), "")));
            sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_sex"), "")));
            jumin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_jumin"), "")));
            jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_jinchal"), "")));
            bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_bscode"), "")));
            // Integers follow the same rule: a missing column gives 0.
            hd = Conversions.ToInteger(field("kar_hd"));
            opymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_opymd"), "")));
            pod = Conversions.ToInteger(field("kar_pod"));
            opname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_opname"), "")));
            pasthistory = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_pasthistory"), "")));
            bigo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_bigo"), "")));
            bigo2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_bigo2"), "")));
            outnurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_outnurse"), "")));
            outnursesign = byteField(field("kar_outnursesign"));
            innurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_innurse"), "")));
            innursesign = byteField(field("kar_innursesign"));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_username"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_etc5"), "")));
            rtf = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_rtf"), "")));
            rtf2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_rtf2"), "")));
            pastHistoryRtf = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(field("kar_pasthistoryrtf"), "")));
            hasData = true;
        }
    }
}
