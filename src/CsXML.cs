/*
 * Converts between XML text and ADO.NET DataSet and DataTable objects in memory, using string
 * readers and writers instead of files. The writers default to XmlWriteMode.WriteSchema, which
 * embeds the schema so the output can be read back, including by XmlStringToDataTable.
 */
using System;
using System.Data;
using System.IO;

namespace lanviNix
{
    /// <summary>
    /// クラス XML.
    /// </summary>
    public class CsXML
    {
        /// <summary>
        /// XML文字列をデータセットに変換する
        /// </summary>
        /// <param name="XmlStr">対象XmlString</param>
        /// <returns>変換したデータセット(対象がNULLの場合もデータセットは１つは必ず保有)</returns>
        public static DataSet XmlStringToDataSet(String XmlStr)
        {
            DataSet ds;
            // A null string makes the StringReader constructor throw ArgumentNullException.
            using (StringReader stream = new StringReader(XmlStr))
            {
                ds = new DataSet();
                // Without an inline schema, the DataSet infers tables and columns from the
                // elements.
                ds.ReadXml(stream);
            }

            return ds;
        }

        /// <summary>
        /// XML文字列をデータテーブルに変換
        /// </summary>
        /// <param name="xmlStr">対象XML文字列</param>
        /// <returns>xml形式DataTable</returns>
        public static DataTable XmlStringToDataTable(String xmlStr)
        {
            DataTable dt = new DataTable();
            using (var stringReader = new StringReader(xmlStr))
            {
                // DataTable.ReadXml does not infer a schema, so the XML must carry one, such as
                // the output of DataTableToXmlString with WriteSchema.
                dt.ReadXml(stringReader);
            }

            return dt;
        }

        /// <summary>DataTableをスキーマあり（もしくはスキーマ無し）のXml文字列へ変換します。指定したテーブル名を登録.</summary>
        /// <param name="dT">対象データテーブル</param>
        /// <param name="tableName">指定したテーブル名</param>
        public static string DataTableToXmlString(DataTable dT, string tableName, XmlWriteMode xmlWriteMode = XmlWriteMode.WriteSchema)
        {
            string sXmlData = null;
            // Renames the caller's table in place. The new name becomes the element name for each
            // row in the output.
            dT.TableName = tableName;
            using (var stringWriter = new StringWriter())
            {
                dT.WriteXml(stringWriter, xmlWriteMode);
                sXmlData = stringWriter.ToString();
            }

            return sXmlData;
        }

        /// <summary>DataSetをスキーマあり（もしくはスキーマ無し）のXml文字列へ変換します</summary>
        /// <param name="dS">対象データセット</param>
        public static string DataSetToXmlString(DataSet dS, XmlWriteMode xmlWriteMode = XmlWriteMode.WriteSchema)
        {
            string sXmlData = null;
            using (var stringWriter = new StringWriter())
            {
                dS.WriteXml(stringWriter, xmlWriteMode);
                sXmlData = stringWriter.ToString();
            }

            return sXmlData;
        }
    }
}
