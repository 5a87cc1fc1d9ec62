/*
 * Reads and updates rows of the jd table. GetList and Update share Make_WhereQuery, which turns
 * each non-empty filter argument into an escaped AND equality clause and then appends whereQuery
 * as given. GetSayu reuses GetList with only a whereQuery, while GetDaegiModel builds its own
 * fully filtered query. The nested Find loads one jd table through its DataSet and answers
 * repeated filter/sort requests from a cache.
 */
using AutoMapper;
using ConvenientLib.Common.Sqls;
using Dapper;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static lanviNix.modCommon;

namespace lanviNix
{
	public class JdData
	{
		public JdData()
		{
		}

		/// <summary>
		/// fromQuery and whereQuery go into the SQL unchanged; only the named filters are escaped.
		/// A filter left null or empty adds no condition.
		/// </summary>
		public static List<JdModel> GetList(string fromQuery = "*", string saup = null, string chart = null, string ymd = null, string yuhyung = null, string jinchal = null, string whereQuery = null)
		{
			var dataList = new List<JdModel>();

			var sql = $@"
SELECT {fromQuery} FROM jd 
WHERE 1=1 ";
			sql += Make_WhereQuery(saup, chart, ymd, yuhyung, jinchal, whereQuery);


			var chartDt = My_SELECT(modCommon.myCon, sql, WSREC.DBDir);

			if (chartDt.Rows.Count > 0)
			{
				foreach (DataRow dr in chartDt.Rows)
				{
					JdModel model = new JdModel(dr);
					dataList.Add(model);
				}
			}

			chartDt.Dispose();

			return dataList;
		}

		/// <summary>
		/// Returns false without touching the database when setQuery is empty; otherwise it returns
		/// true whether or not any row changed. With every filter empty, WHERE 1=1 matches all jd
		/// rows.
		/// </summary>
		public static bool Update(string saup = null, string ymd = null, string chart = null, string yuhyung = null, string jinchal = null, string setQuery = null, string whereQuery = null)
		{
			if (string.IsNullOrEmpty(setQuery))
				return false;

			var where = Make_WhereQuery(saup, chart, ymd, yuhyung, jinchal, whereQuery);
			var sql = $@" 
UPDATE jd SET 
  {setQuery} 
WHERE 1=1 " + where;

			My_EXECUTE(modCommon.myCon, sql, WSREC.DBDir);
			return true;
		}

		/// <summary>
		/// 특정 일자, 차트에 대한 대기중인 JD 데이터 1건 리턴
		/// </summary>
		public static JdModel GetDaegiModel(string saup, string chart, string ymd, string jinchal)
		{
			// Every filter is required here: a null argument becomes '' and so matches only rows
			// holding an empty value. Rows whose jd_check is 2, 4, 5 or 6 are excluded, and the
			// first remaining row is used.
			var sql = $@"
SELECT jd_jinchal, jd_chojae, jd_chojae1 FROM jd
WHERE jd_saup = '{MySqlHelper.EscapeString(saup ?? "")}'
AND jd_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND jd_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}'
AND jd_jinchal = '{MySqlHelper.EscapeString(jinchal ?? "")}'
AND jd_check NOT IN ('2', '4', '5', '6') ";

			using (var chartDt = My_SELECT(modCommon.myCon, sql, WSREC.DBDir))
			{
				if (chartDt.Rows.Count > 0)
				{
					return new JdModel(chartDt.Rows[0]);
				}
			}

			// The default JdModel is returned when no row matches.
			return default;
		}

		/// <summary>
		/// jd WHERE 조건 만들기
		/// </summary>
		private static string Make_WhereQuery(string saup, string chart, string ymd, string yuhyung, string jinchal, string whereQuery)
		{
			var sql = "";

			if (!string.IsNullOrEmpty(saup))
			{
				sql += $@"
AND jd_saup = '{MySqlHelper.EscapeString(saup)}' ";
			}

			if (!string.IsNullOrEmpty(chart))
			{
				sql += $@"
AND jd_chart = '{MySqlHelper.EscapeString(chart)}' ";
			}

			if (!string.IsNullOrEmpty(ymd))
			{
				sql += $@"
AND jd_ymd = '{MySqlHelper.EscapeString(ymd)}' ";
			}

			if (!string.IsNullOrEmpty(yuhyung))
			{
				sql += $@"
AND jd_yuhyung = '{MySqlHelper.EscapeString(yuhyung)}' ";
			}

			if (!string.IsNullOrEmpty(jinchal))
			{
				sql += $@"
AND jd_jinchal = '{MySqlHelper.EscapeString(jinchal)}' ";
			}

			// whereQuery is checked only for null, so an empty string adds nothing. It must begin
			// with AND to follow the clauses above.
			if (whereQuery != null)
			{
				sql += whereQuery;
			}
			return sql;

		}

		/// <summary>
		/// 특정 일자, 차트에 대한 JD.SAYU 조회
		/// </summary>
		public static string GetSayu(string saup, string chart, string ymd)
		{
			// jd_check < '4' compares strings. When several rows match, the row with the earliest
			// jd_time supplies the sayu.
			var jds = JdData.GetList(
				fromQuery: "jd_chart, jd_sayu",
				whereQuery: $@"
AND jd_saup = '{MySqlHelper.EscapeString(saup ?? "")}'
AND jd_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}'
AND jd_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND jd_check < '4' ORDER BY jd_chart, jd_time");

			if (jds.Count <= 0)
				return "";

			return jds[0].sayu;
		}

		


		public class Find : DataFindBase
		{

			public Find()
			{
			}

			public void SetData()
			{

				// The query runs only while DataExists is false, so later calls keep the table
				// that was already loaded.
				if (DataExists == false)
				{
					var sql = $@"
SELECT {fromQuery} FROM jd 
WHERE 1=1 ";
					if (codeArray != null)
					{
						sql += $@"
AND jd_chart IN ('{string.Join("','", codeArray.Select(code => MySqlHelper.EscapeString(Conversions.ToString(code) ?? "")))}') ";
					}
					sql += whereQuery;

					DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
					// The primary key requires jd_chart and jd_auto among the selected columns,
					// and a duplicate chart/auto pair makes this assignment fail.
					dt.PrimaryKey = new DataColumn[] { dt.Columns["jd_chart"], dt.Columns["jd_auto"] };
					DataSetTablesAdd(dt);
				}
			}

			public List<JdModel> GetList(string filterExpression, string sort)
			{
				var dataList = new List<JdModel>();

				// The cache key joins the filter and the sort with '|', for example
				// "jd_check='1'|jd_time".
				var key = $"{filterExpression}|{sort}";


				if (dataDict.ContainsKey(key) == true)
				{
					return (List<JdModel>)dataDict[key];
				}
				else
				{

					var data = dT.Select(filterExpression, sort);

					if (data.Count() > 0)
					{
						foreach (DataRow dr in data)
						{
							dataList.Add(new JdModel(dr));
						}

						// Only non-empty results are cached, so a filter that matches nothing is
						// evaluated again on each call. A cached list is handed out as the same
						// instance to every caller.
						dataDict.Add(key, dataList);
					}

					return dataList;
				}


			}



		}
	}
}
