/*
 * Reads and writes kt records, which pair a kt_code with a name. GetList and GetModel query kt or
 * hkt depending on hanbang, while Insert writes to kt. Find picks a table by hanbang in SetData
 * and loads it only when DataExists is false, keyed on kt_code. It then answers name lookups from
 * that data. Its nested HCode and MCode helpers share one Find and read its table at call time.
 */
using cspModels;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class KtData
    {
        public static KtModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            var list = GetList(fromQuery, whereQuery, hanbang);
            return list.Count > 0 ? list[0] : default;
        }

        /// <summary>
        /// hanbang reads hkt instead of kt. whereQuery is appended after WHERE 1 = 1, and an empty
        /// result gives an empty list.
        /// </summary>
        public static List<KtModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            var list = new List<KtModel>();
            string query = $@"
    SELECT {fromQuery} FROM {(hanbang ? "hkt" : "kt")}
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var dt = My_SELECT(myCon, query, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new KtModel(dr));
                }
            }

            dt.Dispose();

            return list;
        }

        /// <summary>
        /// When the insert hits an existing key, the four columns are overwritten with the new
        /// values. It writes to kt regardless of hanbang and returns 0.
        /// </summary>
        public static long Insert(KtModel kt)
        {
            var query = $@"
INSERT kt SET 
  kt_code = '{SqlStr(kt.code)}'
, kt_myung = '{SqlStr(kt.myung)}'
, kt_kita = '{SqlStr(kt.kita)}'
, kt_username = '{SqlStr(kt.username)}'
ON DUPLICATE KEY UPDATE
  kt_code = VALUES(kt_code)
, kt_myung = VALUES(kt_myung)
, kt_kita = VALUES(kt_kita)
, kt_username = VALUES(kt_username)";
            My_EXECUTE(myCon, query, WSREC.DBDir);
            return 0;
        }

        public static long Insert(string code = null, string myung = null, string kita = null, string userName = null)
        {
            return Insert(new KtModel()
            {
                code = code,
                myung = myung,
                kita = kita,
                username = userName
            });
        }

        public class Find : DataFindBase
        {
            private HCodeClass _hCode;
            private MCodeClass _mCode;
            public Find()
            {
            }

            /// <summary>
            /// Created on first access and then reused, bound to this Find.
            /// </summary>
            public HCodeClass HCode
            {
                get
                {
                    if (_hCode == null)
                    {
                        _hCode = new HCodeClass(this);
                    }
                    return _hCode;
                }
            }
            public MCodeClass MCode
            {
                get
                {
                    if (_mCode == null)
                    {
                        _mCode = new MCodeClass(this);
                    }
                    return _mCode;
                }
            }

            /// <summary>
            /// Names the data after YHText and loads the chosen table only when DataExists is
            /// false. kt_code becomes the primary key of the loaded table.
            /// </summary>
            public void SetData(bool hanbang)
            {
                this.hanbang = hanbang;
                SetTableName(YHText);
                if (!DataExists)
                {
                    string tableName = hanbang ? "hkt" : "kt";
                    string query = $"SELECT {fromQuery} FROM {tableName} WHERE 1=1 " + this.whereQuery;
                    var dt = My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["kt_code"] };
                    DataSetTablesAdd(dt);
                }
            }

            /// <summary>
            /// Returns the name under kt_code "16" + kwamok, e.g. "05" looks up "1605". Found names
            /// are cached under keys such as 양방/05, so the two table variants cache apart. A miss
            /// is not cached and returns null.
            /// </summary>
            public string GetKwamokName(string kwamok)
            {
                string str;
                string dictKey = $"{YHText}/{kwamok}";
                if (dataDict.ContainsKey(dictKey))
                {
                    str = Conversions.ToString(dataDict[dictKey]);
                }
                else{
                    KtModel kt = new KtModel();
                    DataRow[] rows = dT.Select($"kt_code = '16{kwamok}'");
                    if (rows.Length > 0)
                    {
                        kt = new KtModel(rows[0]);
                        dataDict.Add(dictKey, kt.myung);
                    }
                    str = kt.myung;
                }
                return str;

            }
            string YHText => hanbang ? "한방" : "양방";

            public class HCodeClass : HMCodeBase
            {
                public HCodeClass(Find find) : base(find)
                {
                }
                /// <summary>
                /// Looks up hCode + "00", e.g. "12" gives "1200". If get yields null, ?. leaves
                /// null and + "" makes it an empty string.
                /// </summary>
                public string GetName(string hCode)
                {
                    var row = dT.Select($"kt_code = '{hCode}00'");
                    return Strings.Trim(Conversions.ToString(modCommon.get(row, 0)?["kt_myung"] + ""));
                }
            }
            public class MCodeClass : HMCodeBase
            {
                public MCodeClass(Find find) : base(find)
                {
                }
                /// <summary>
                /// Joins hCode and mCode, e.g. "12" and "34" give "1234", and returns empty text on
                /// no match the same way.
                /// </summary>
                public string GetName(string hCode, string mCode)
                {
                    var row = dT.Select($"kt_code = '{hCode}{mCode}'");
                    return Strings.Trim(Conversions.ToString(modCommon.get(row, 0)?["kt_myung"] + ""));
                }
            }
            /// <summary>
            /// dT forwards to the owning Find on every read, so a helper sees whatever table Find
            /// holds at that moment.
            /// </summary>
            public abstract class HMCodeBase
            {
                protected Find find;
                protected DataTable dT => find.dT;
                public HMCodeBase(Find find)
                {
                    this.find = find;
                }

            }
        }
    }
}
