/*
 * Reads the bsbase table through modCommon's query helpers and turns its rows into BsBaseModel
 * values or trimmed string lists. Each static method builds one SELECT, and the value it filters
 * bsb_index on ('0', '1' or '2') picks which kind of row it reads. The nested Find class cuts a
 * code string into parts at fixed positions and, on first use, caches the index-'0' station names
 * until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
	public class BsBaseData
	{
		/// <summary>
		/// Returns the first row GetList finds, or a default BsBaseModel whose string fields are
		/// null rather than "" when nothing matches.
		/// </summary>
		public static BsBaseModel GetModel(string fromQuery = "*", string whereQuery = null)
		{
			List<BsBaseModel> list = GetList(fromQuery, whereQuery);
			if (list.Count > 0)
			{
				return list[0];
			}

			return new BsBaseModel();
		}

		public static List<BsBaseModel> GetList(string fromQuery = "*", string whereQuery = null)
		{
			List<BsBaseModel> list = new List<BsBaseModel>();

			// The fixed WHERE 1 = 1 lets whereQuery be appended as-is, so it must start with a
			// connector such as AND; fromQuery is placed verbatim as the column list.
			string query = $@"
    SELECT {fromQuery} FROM bsbase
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
					list.Add(new BsBaseModel(dRow));
				}
			}

			dt.Dispose();
			return list;
		}

		public static List<string> GetWardsByStation(string station)
		{
			List<string> list = new List<string>();
			// A blank or whitespace-only station returns an empty list without querying.
			if (Strings.Trim(station) == "")
			{
				return list;
			}

			// GROUP BY lists each ward once even when several index-'2' rows share it.
			string query = $@"
SELECT bsb_ward FROM bsbase 
WHERE bsb_index = '2' 
AND bsb_station = '{MySqlHelper.EscapeString(station)}' 
GROUP BY bsb_ward 
ORDER BY bsb_ward ASC ";

			using (MySqlDataReader rs = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
			{
				while (rs.Read())
				{
					string ward = Strings.Trim(rs["bsb_ward"] + "");
					list.Add(ward);
				}
			}

			return list;
		}

		/// <param name="bsCode">병동:001</param>
		public static List<string> GetStations(string bsCode)
		{
			List<string> list = new List<string>();
			// Only the first three characters count as the ward, so "401012305" searches ward
			// "401"; an empty cut returns an empty list.
			var ward = Strings.Left(bsCode, 3)?.Trim();

			if (ward == "")
			{
				return list;
			}

			string query = $@"
SELECT bsb_station FROM bsbase 
WHERE bsb_index = '2' 
AND bsb_ward = '{MySqlHelper.EscapeString(ward)}' 
ORDER BY bsb_station ASC ";

			using (MySqlDataReader rs = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
			{
				while (rs.Read())
				{
					list.Add(Strings.Trim(rs["bsb_station"] + ""));
				}
				return list;
			}
		}

		/// <summary>
		/// 해당 서버 설정에 담당하는 병동이 아니라면 사용불가로 간주된다
		/// </summary>
		/// <param name="station">2</param>
		/// <param name="ward">401</param>
		public static bool IsMyWard(string station, string ward)
		{
			// True when at least one index-'2' row pairs this station with this ward; a null
			// argument is matched as an empty string.
			string query = $@"
SELECT 1 FROM bsbase 
WHERE bsb_index = '2' 
AND bsb_station = '{MySqlHelper.EscapeString(station ?? "")}' 
AND bsb_ward = '{MySqlHelper.EscapeString(ward ?? "")}' ";

			using (MySqlDataReader rs = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
			{
				return rs.Read();
			}
		}

		/// <param name="sebu">세부약국코드</param>
		public static object GetStationName(string sebu)
		{
			// Only the first matching index-'1' row counts; its trimmed name is returned, or ""
			// when none matches.
			string query = $@"SELECT bsb_station, bsb_stationname FROM bsbase WHERE bsb_index = '1' AND bsb_station = '{MySqlHelper.EscapeString(sebu ?? "")}' ";
			DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
			if (dt.Rows.Count > 0)
			{
				foreach (DataRow dRow in dt.Rows)
				{
					return new BsBaseModel(dRow).stationname;
				}
			}

			return "";
		}

		public class Find
		{
			private DongClass dong;

			/// <summary>
			/// The dictionary is built on the first call only, so later calls on this instance do
			/// not query and do not see later table changes.
			/// </summary>
			public string GetDongName(string bsCode)
			{
				if (dong == null)
				{
					dong = new DongClass();
				}
				return dong.GetName(bsCode);
			}

			public string GetSilName(string bsCode)
			{
				if (string.IsNullOrEmpty(bsCode))
				{
					return null;
				}
				// Characters four to seven are read as a number, so leading zeros drop:
				// "401012305" gives Mid "0123", Val 123 and the result "123호".
				var silNo = Conversion.Val(Strings.Mid(bsCode, 4, 4)).ToString();
				return $"{silNo}호";
			}

			public string GetBed(string bsCode)
			{
				// Characters eight and nine, trimmed: "401012305" gives "05".
				var bed = Strings.Mid(bsCode, 8, 2);

				return bed?.Trim();
			}

			public void Dispose()
			{
				dong?.Dispose();
			}

			private class DongClass
			{
				private Dictionary<string, string> dict;
				public DongClass()
				{
					dict = new Dictionary<string, string>();
					SetDict();
				}

				private void SetDict()
				{
					// GROUP BY bsb_station keeps one row per station, which matters because
					// Dictionary.Add throws on a repeated key.
					string query = "SELECT bsb_station, bsb_stationname FROM bsbase WHERE bsb_index = '0' GROUP BY bsb_station";
					DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

					if (dt.Rows.Count > 0)
					{
						foreach (DataRow dRow in dt.Rows)
						{
							var row = new BsBaseModel(dRow);
							dict.Add(row.station, row.stationname);
						}
					}
				}

				public string GetName(string bsCode)
				{
					// The first three characters are the key; an unknown key leaves name null, so
					// the caller gets null rather than an exception.
					var key = Strings.Left(bsCode, 3);
					string name = null;
					dict.TryGetValue(key, out name);

					return name;
				}

				public void Dispose()
				{
					dict.Clear();
					dict = null;
				}
			}
		}
	}

	public struct BsBaseModel
	{
		public string index;
		public string station;
		public int dup;
		public string ward;
		public string stationname;
		public string wardname;
		public string etc1;
		public string etc2;
		public string etc3;

		/// <summary>
		/// Columns absent from the row's table read as null, so a narrow SELECT still builds a
		/// model: missing text fields become "" and a missing bsb_dup becomes 0.
		/// </summary>
		public BsBaseModel(DataRow dRc)
		{
			Func<DataRow, Func<string, dynamic>> getItems = (dataRow) => (colNm) =>
			{
				if (dataRow.Table.Columns.Contains(colNm + "") == false)
				{
					return null;
				}

				return dataRow[colNm + ""];
			};

			var row = getItems(dRc);

			this = new BsBaseModel()
			{
				index = (row("bsb_index") + "").Trim(),
				station = (row("bsb_station") + "").Trim(),
				dup = Conversions.ToInteger((object)row("bsb_dup")),
				ward = (row("bsb_ward") + "").Trim(),
				stationname = (row("bsb_stationname") + "").Trim(),
				wardname = (row("bsb_wardname") + "").Trim(),
				etc1 = (row("bsb_etc1") + "").Trim(),
				etc2 = (row("bsb_etc2") + "").Trim(),
				etc3 = (row("bsb_etc3") + "").Trim(),
			};
		}
	}


}
