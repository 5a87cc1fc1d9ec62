/*
 * Reads bsh rows into BshModel values, either straight from the database through GetList and
 * GetModel or through the nested Find class. Find reads the rows in one query in SetData,
 * optionally limited to the charts in codeArray, and answers chart and date lookups by filtering
 * dT in memory. Found results are memoised in dataDict under string keys, so repeated lookups with
 * the same arguments skip the filter. BshModel copies every column, keeping the sign columns as
 * byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
	/// <summary>
	/// EMR 서명관련
	/// </summary>
	public class BshData
	{
		/// <summary>
		/// First match from GetList, or a default BshModel with null fields when none is found.
		/// </summary>
		public static BshModel GetModel(string fromQuery = "*", string whereQuery = null)
		{
			List<BshModel> list = GetList(fromQuery, whereQuery);
			if (list.Count > 0)
			{
				return list[0];
			}
			return new BshModel();
		}

		/// <summary>
		/// As in BsBaseData.GetList, whereQuery is appended after WHERE 1 = 1, so it needs a
		/// leading connector such as AND.
		/// </summary>
		public static List<BshModel> GetList(string fromQuery = "*", string whereQuery = null)
		{
			List<BshModel> list = new List<BshModel>();

			string query = $@"
    SELECT {fromQuery} FROM bsh
WHERE 1 = 1 ";

			if (whereQuery != null)
			{
				query += whereQuery;
			}

			DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

			if (dt.Rows.Count > 0)
			{
				foreach (DataRow dRow in dt.Rows)
				{
					list.Add(new BshModel(dRow));
				}
			}

			dt.Dispose();
			return list;
		}

		public class Find : DataFindBase
		{
			/// <summary>
			/// Skipped when DataExists is true, so calling it again does not reload the rows.
			/// </summary>
			public void SetData()
			{
				if (!DataExists)
				{
					string query = $@"
SELECT {fromQuery} FROM bsh ";
					// Each code is escaped and quoted, so codes A and B give IN ('A','B'); a null
					// codeArray reads every chart, while an empty one gives IN ('').
					if (codeArray != null)
					{
						List<string> codes = new List<string>();
						foreach (var code in codeArray)
						{
							codes.Add(MySqlHelper.EscapeString(code + ""));
						}
						query += $@"
WHERE bsh_chart IN ('{string.Join("','", codes)}')";
					}
					// Grouping leaves one row per bsh_chart, bsh_ibymd and bsh_ymd combination,
					// which the primary key below needs, since a DataTable rejects a key whose
					// values repeat.
					query += $@"
GROUP BY bsh_chart, bsh_ibymd, bsh_ymd ";

					DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

					dt.PrimaryKey = new DataColumn[] {
							dt.Columns["bsh_chart"],
					    dt.Columns["bsh_ibymd"],
					    dt.Columns["bsh_ymd"],
					};

					DataSetTablesAdd(dt);
				}
			}

			public List<BshModel> GetList(string chart, string ymd, string ibymd)
			{
				List<BshModel> list = new List<BshModel>();

				string key = $@"{chart}/{ymd}/{ibymd}";
				{
					// The cached list is the same instance each time, so a caller that changes it
					// changes what later calls get.
					if (dataDict.ContainsKey(key))
					{
						return (List<BshModel>)dataDict[key];
					}
				}

				// Rows must match ibymd exactly and have bsh_ymd not after ymd, newest first.
				var rows = dT.Select($"bsh_chart = '{chart}' AND bsh_ibymd = '{ibymd}' AND bsh_ymd <= '{ymd}'", "bsh_ymd DESC");
				if (rows.Length > 0)
				{
					foreach (var row in rows)
					{
						list.Add(new BshModel(row));
					}
					// Only non-empty results are cached, so a lookup that finds nothing repeats
					// the Select on every call.
					dataDict.Add(key, list);
				}

				return list;
			}

			/// <summary>
			/// IBYMD 단락일자 조회조건 없는 경우 GetModel(string chart, string ymd)로 사용
			/// </summary>
			public BshModel GetModel(string chart, string ymd)
			{
				// Passing "" selects the blank-Ibymd filter below and the cache key chart/ymd#.
				return GetModel(chart, ymd, "");
			}
			/// <summary>
			/// IBYMD 단락일자 조회조건 없는 경우 GetModel(string chart, string ymd)로 사용
			/// </summary>
			/// <param name="Ibymd">입원조회일 check</param>
			public BshModel GetModel(string chart, string ymd, string Ibymd)
			{
				// 메모리에 이미 Model 객체를 생성하여 담고 있는지 체크
				{
					// The cache key includes Ibymd ('#' keeps it apart from GetList's keys).
					string key = $@"{chart}/{ymd}#{Ibymd}";
					if (dataDict.ContainsKey(key))
					{
						// A null cache entry is answered with a default model; the Add below
						// stores only found models.
						return dataDict[key] == null ? new BshModel() : (BshModel)dataDict[key];
					}
				}

				BshModel model = new BshModel();
				// With Ibymd given, rows must carry exactly that value; when blank, any bsh_ibymd
				// not after ymd qualifies, so the search spans every earlier period for the chart.
				string filter = Strings.Trim(Ibymd) != ""
					? $"bsh_chart = '{chart}' AND bsh_ibymd = '{Ibymd}'  AND bsh_ymd <= '{ymd}'"
					: $"bsh_chart = '{chart}' AND bsh_ibymd <= '{ymd}'  AND bsh_ymd <= '{ymd}'";

				// Sorted by bsh_ymd descending, rows[0] is the latest record on or before ymd:
				// with records at A < B < C and ymd between B and C, B is chosen.
				var rows = dT.Select(filter, "bsh_ymd DESC");
				if (rows.Length > 0)
				{
					// Only a found model is cached; a miss returns the default model and repeats
					// the Select next time.
					model = new BshModel(rows[0]);
					{
						dataDict.Add($"{chart}/{ymd}#{Ibymd}", model);
					}
				}
				return model;
			}
		}
	}

	public struct BshModel
	{
		public long auto;
		public long itauto;
		public string chart;
		public string ibymd;
		public string ymd;
		public string bscode;
		public string etc1;
		public string etc2;
		public string etc3;
		public string jinchal;
		public string time;
		public string sayu;
		public string dc;
		public string indate;
		public string update;
		public string dcdate;
		public string inuser;
		public string upuser;
		public string dcuser;
		public byte[] insign;
		public byte[] upsign;
		public byte[] dcsign;
		public string incert;
		public string upcert;
		public string dccert;
		public string etc4;
		public string etc5;
		public string gubun;
		public string fromjinchal;
		public string frombscode;
		public string status;
		public string request;
		public string reply;
		public string reqdate;
		public string repdate;
		public string requser;
		public string repuser;
		public byte[] reqsign;
		public byte[] repsign;
		public string reqcert;
		public string repcert;
		public string etc6;
		public string etc7;
		public string etc8;
		public string etc9;
		public string etc10;

		/// <summary>
		/// 서버전송시 json 객체에 담기위해 key set
		/// </summary>
		public string RequestEMRSignAuto
		{
			get
			{
				// Decodes the request sign bytes as UTF-8 text, null when the column was DBNull or
				// missing.
				return reqsign == null ? null : System.Text.Encoding.UTF8.GetString(reqsign);
			}
		}
		public string TransferEMRSignAuto
		{
			get
			{
				// Same decoding as RequestEMRSignAuto, applied to repsign.
				return repsign == null ? null : System.Text.Encoding.UTF8.GetString(repsign);
			}
		}

		public BshModel(DataRow dRc)
		{
			// Missing columns read as null; text fields then become "" through + "", and auto and
			// itauto become 0 through ToLong.
			Func<DataRow, Func<string, dynamic>> getItems = (dataRow) => (colNm) =>
			{
				if (dataRow.Table.Columns.Contains(colNm + "") == false)
				{
					return null;
				}

				return dataRow[colNm + ""];
			};

			// Sign columns skip the + "" route: DBNull becomes null, since assigning DBNull to a
			// byte[] field would fail at run time, so those fields hold the stored bytes or null.
			Func<dynamic, dynamic> rtNProc = (data) =>
			{
				return Information.IsDBNull(data) ? null : data;
			};

			var row = getItems(dRc);

			this = new BshModel()
			{
				auto = Conversions.ToLong((object)row("bsh_auto")),
				itauto = Conversions.ToLong((object)row("bsh_itauto")),
				chart = (row("bsh_chart") + "").Trim(),
				ibymd = (row("bsh_ibymd") + "").Trim(),
				ymd = (row("bsh_ymd") + "").Trim(),
				bscode = (row("bsh_bscode") + "").Trim(),
				etc1 = (row("bsh_etc1") + "").Trim(),
				etc2 = (row("bsh_etc2") + "").Trim(),
				etc3 = (row("bsh_etc3") + "").Trim(),
				jinchal = (row("bsh_jinchal") + "").Trim(),
				time = (row("bsh_time") + "").Trim(),
				sayu = (row("bsh_sayu") + "").Trim(),
				dc = (row("bsh_dc") + "").Trim(),
				indate = (row("bsh_indate") + "").Trim(),
				update = (row("bsh_update") + "").Trim(),
				dcdate = (row("bsh_dcdate") + "").Trim(),
				inuser = (row("bsh_inuser") + "").Trim(),
				upuser = (row("bsh_upuser") + "").Trim(),
				dcuser = (row("bsh_dcuser") + "").Trim(),
				insign = rtNProc(row("bsh_insign")),
				upsign = rtNProc(row("bsh_upsign")),
				dcsign = rtNProc(row("bsh_dcsign")),
				incert = (row("bsh_incert") + "").Trim(),
				upcert = (row("bsh_upcert") + "").Trim(),
				dccert = (row("bsh_dccert") + "").Trim(),
				etc4 = (row("bsh_etc4") + "").Trim(),
				etc5 = (row("bsh_etc5") + "").Trim(),
				gubun = (row("bsh_gubun") + "").Trim(),
				fromjinchal = (row("bsh_fromjinchal") + "").Trim(),
				frombscode = (row("bsh_frombscode") + "").Trim(),
				status = (row("bsh_status") + "").Trim(),
				request = (row("bsh_request") + "").Trim(),
				reply = (row("bsh_reply") + "").Trim(),
				reqdate = (row("bsh_reqdate") + "").Trim(),
				repdate = (row("bsh_repdate") + "").Trim(),
				requser = (row("bsh_requser") + "").Trim(),
				repuser = (row("bsh_repuser") + "").Trim(),
				reqsign = rtNProc(row("bsh_reqsign")),
				repsign = rtNProc(row("bsh_repsign")),
				reqcert = (row("bsh_reqcert") + "").Trim(),
				repcert = (row("bsh_repcert") + "").Trim(),
				etc6 = (row("bsh_etc6") + "").Trim(),
				etc7 = (row("bsh_etc7") + "").Trim(),
				etc8 = (row("bsh_etc8") + "").Trim(),
				etc9 = (row("bsh_etc9") + "").Trim(),
				etc10 = (row("bsh_etc10") + "").Trim(),
			};
		}
	}
}
