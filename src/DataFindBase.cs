/*
 * Base for searches that cache query results in a DataSet, one table per name. Callers supply the
 * code array and query text through the public setters. Subclasses store fetched tables through
 * DataSetTablesAdd, which names each table after TableName. The hanbang flag picks between two
 * configured names, so one object can hold a separate result for each.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// 데이터 검색시
    /// </summary>
    public abstract class DataFindBase
    {
        /// <summary>
        /// DB에서 읽은 데이터 내용을 담는다
        /// </summary>
        protected DataSet dS;

        /// <summary>
        /// 검색에 사용하는 코드배열
        /// </summary>
        protected string[] codeArray;

        /// <summary>
        /// 검색에 사용할 SELECT 쿼리
        /// </summary>
        protected string fromQuery;

        /// <summary>
        /// 검색에 사용할 WHERE 쿼리
        /// </summary>
        protected string whereQuery;

        /// <summary>
        /// When true, TableName resolves to the hanbang table name, otherwise to the yangbang one.
        /// </summary>
        protected bool hanbang;

        protected Dictionary<string, object> dataDict;

        private string yangbangTable;

        private string hanbangTable;

        /// <summary>
        /// Starts with fromQuery "*" and no table names, so until SetTableName is called every
        /// result is stored under "defaultTable".
        /// </summary>
        protected DataFindBase()
        {
            this.dS = new DataSet();
            this.fromQuery = "*";
            this.dataDict = new Dictionary<string, object>();
        }

        public void SetTableName(string tableName)
        {
            // Using one name for both makes the hanbang flag irrelevant to lookups.
            SetTableName(tableName, tableName);
        }

        public void SetTableName(string yangbangTable, string hanbangTable)
        {
            this.yangbangTable = yangbangTable;
            this.hanbangTable = hanbangTable;
        }

        /// <summary>
        /// Null when no table of that name is stored yet, so check DataExists first.
        /// </summary>
        protected DataTable dT => dS.Tables[TableName];
        protected string TableName
        {
            get
            {
                string result;
                // This branch is taken only when both names are empty. If just one is set, e.g.
                // SetTableName("a", null) with hanbang true, the result is null rather than
                // "defaultTable".
                if (string.IsNullOrEmpty(this.hanbangTable) && string.IsNullOrEmpty(this.yangbangTable))
                {
                   result = "defaultTable";
                }
                else
                {
                    result = this.hanbang ? this.hanbangTable : this.yangbangTable;
                }

                return result;
            }
        }

        protected bool DataExists => dS.Tables.Contains(TableName);

        protected void DataSetTablesAdd(DataTable dT)
        {
            // Renaming before adding is what lets dT and DataExists find the table. Adding while a
            // table of that name is stored throws DuplicateNameException, so clear first.
            dT.TableName = TableName;
            dS.Tables.Add(dT);
        }

        /// <summary>
        /// 코드배열 지정
        /// </summary>
        /// <param name="codeArray"></param>
        public void SetCodeArray(string[] codeArray)
        {
            this.codeArray = codeArray;
        }

        /// <summary>
        /// FromQuery 설정
        /// </summary>
        public void SetFromQuery(string fromQuery)
        {
            this.fromQuery = fromQuery;
        }

        /// <summary>
        /// WhereQuery 설정
        /// </summary>
        /// <param name="whereQuery"></param>
        public void SetWhereQuery(string whereQuery)
        {
            this.whereQuery = whereQuery;
        }

        /// <summary>
        /// 지우기
        /// </summary>
        public void Clear()
        {
            TablesClear();
        }

        /// <summary>
        /// 지우기
        /// </summary>
        public void TablesClear()
        {
            this.dS.Tables.Clear();
        }

        public void Dispose()
        {
            // After this dS is null, so any later call that touches the data set throws
            // NullReferenceException.
            Clear();
            dS.Dispose();
            dS = null;
        }
    }
}
