/*
 * Holds one row of the it table as a struct of mostly trimmed strings, plus a long id, one double
 * amount and three signature byte arrays. The DataRow constructor copies whatever it_ columns the
 * row's table has, so it works on full or partial SELECTs. GetTewonList instead runs one query
 * over admissions discharged in a date range. It reads each row through a data reader into an
 * ItModel and an IncompleteModel, then overwrites bscode and jinchal with the latest bsh entry on
 * or before discharge.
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
	/// <summary>
	/// Being a struct, every assignment copies all fields, which is why GetTewonList passes model
	/// by ref to the reader filler; passed by value, only a copy would change.
	/// </summary>
	public struct ItModel
	{
		public long auto;
		/// <summary>
		/// Together with ibymd this is the key GetTewonList uses to join incomplete and to pick the
		/// bsh row for one admission.
		/// </summary>
		public string chart;
		public string ibymd;
		public string ibtime;
		public string saup;
		public string fymd;
		public string jinchal;
		public string chojae;
		public string gubun;
		public string suname;
		public string jumin;
		/// <summary>
		/// The date range in GetTewonList compares this as text, so stored values must share one
		/// fixed-width format for &gt;= and &lt;= to order correctly.
		/// </summary>
		public string teymd;
		public string tetime;
		public string bscode;
		public string chamoney;
		public string sikdae;
		public string doload;
		public string ibload;
		public string chamgo;
		public string gongsang;
		public string gongje;
		public string drgcode;
		public string tedaegi;
		public string username;
		public string etc1;
		public string etc2;
		public string etc3;
		public string etc4;
		public string etc5;
		public string ing;
		public string np;
		public string group;
		public string sanggubun;
		/// <summary>
		/// This is the only floating-point field; its column is read without the null-to-text step
		/// used for the strings.
		/// </summary>
		public double sangkumak;
		public string etc6;
		public string etc7;
		public string etc8;
		public string etc9;
		public string etc10;
		public string dc;
		public string indate;
		public string update;
		public string dcdate;
		public string upuser;
		public string dcuser;
		/// <summary>
		/// Each signature stays null both when its column is DBNull and when the column is absent
		/// from the row's table.
		/// </summary>
		public byte[] insign;
		public byte[] upsign;
		public byte[] dcsign;
		public string incert;
		public string upcert;
		public string dccert;
		public string etc11;
		public string etc12;
		public string etc13;
		public string etc14;
		public string etc15;
		public string enctype;
		public string birthday;
		public string sex;
		public string highrisk;
		public string etc16;
		public string etc17;
		public string etc18;
		public string etc19;
		public string etc20;
		public string guardianname;
		public string guardiantel;
		public string guardianname2;
		public string guardiantel2;
		public string etc21;

		/// <summary>
		/// On C# versions before 11 a struct constructor must assign every field before it returns,
		/// so adding a field means adding its line here as well.
		/// </summary>
		public ItModel(System.Data.DataRow dRc)
		{
			// Columns absent from the row's table read as null, so a partial SELECT still builds
			// the struct with those fields empty.
			object FieldValue(object colNm) => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) == true ? dRc[Conversions.ToString(colNm)] : null;
			// Signature columns stay null for DBNull instead of failing the byte[] cast.
			byte[] BtData(object data) => Information.IsDBNull(data) == true ? null : (byte[])data;

			// A missing it_auto column gives null, which VB conversion turns into 0; a DBNull
			// value would throw.
			auto = Conversions.ToLong(FieldValue("it_auto"));
			// Appending "" turns null and DBNull into text before trimming, so string fields are
			// never null.
			chart = Strings.Trim(Conversions.ToString(FieldValue("it_chart") + ""));
			// Trimming drops padding from fixed-width columns, so "  0012 " is stored as "0012".
			ibymd = Strings.Trim(Conversions.ToString(FieldValue("it_ibymd") + ""));
			ibtime = Strings.Trim(Conversions.ToString(FieldValue("it_ibtime") + ""));
			saup = Strings.Trim(Conversions.ToString(FieldValue("it_saup") + ""));
			fymd = Strings.Trim(Conversions.ToString(FieldValue("it_fymd") + ""));
			jinchal = Strings.Trim(Conversions.ToString(FieldValue("it_jinchal") + ""));
			chojae = Strings.Trim(Conversions.ToString(FieldValue("it_chojae") + ""));
			gubun = Strings.Trim(Conversions.ToString(FieldValue("it_gubun") + ""));
			suname = Strings.Trim(Conversions.ToString(FieldValue("it_suname") + ""));
			jumin = Strings.Trim(Conversions.ToString(FieldValue("it_jumin") + ""));
			teymd = Strings.Trim(Conversions.ToString(FieldValue("it_teymd") + ""));
			tetime = Strings.Trim(Conversions.ToString(FieldValue("it_tetime") + ""));
			bscode = Strings.Trim(Conversions.ToString(FieldValue("it_bscode") + ""));
			chamoney = Strings.Trim(Conversions.ToString(FieldValue("it_chamoney") + ""));
			sikdae = Strings.Trim(Conversions.ToString(FieldValue("it_sikdae") + ""));
			doload = Strings.Trim(Conversions.ToString(FieldValue("it_doload") + ""));
			ibload = Strings.Trim(Conversions.ToString(FieldValue("it_ibload") + ""));
			chamgo = Strings.Trim(Conversions.ToString(FieldValue("it_chamgo") + ""));
			gongsang = Strings.Trim(Conversions.ToString(FieldValue("it_gongsang") + ""));
			gongje = Strings.Trim(Conversions.ToString(FieldValue("it_gongje") + ""));
			drgcode = Strings.Trim(Conversions.ToString(FieldValue("it_drgcode") + ""));
			tedaegi = Strings.Trim(Conversions.ToString(FieldValue("it_tedaegi") + ""));
			username = Strings.Trim(Conversions.ToString(FieldValue("it_username") + ""));
			etc1 = Strings.Trim(Conversions.ToString(FieldValue("it_etc1") + ""));
			etc2 = Strings.Trim(Conversions.ToString(FieldValue("it_etc2") + ""));
			etc3 = Strings.Trim(Conversions.ToString(FieldValue("it_etc3") + ""));
			etc4 = Strings.Trim(Conversions.ToString(FieldValue("it_etc4") + ""));
			etc5 = Strings.Trim(Conversions.ToString(FieldValue("it_etc5") + ""));
			ing = Strings.Trim(Conversions.ToString(FieldValue("it_ing") + ""));
			np = Strings.Trim(Conversions.ToString(FieldValue("it_np") + ""));
			group = Strings.Trim(Conversions.ToString(FieldValue("it_group") + ""));
			sanggubun = Strings.Trim(Conversions.ToString(FieldValue("it_sanggubun") + ""));
			// Numeric fields are converted directly, so DBNull here would throw rather than
			// default to zero.
			sangkumak = Conversions.ToDouble(FieldValue("it_sangkumak"));
			etc6 = Strings.Trim(Conversions.ToString(FieldValue("it_etc6") + ""));
			etc7 = Strings.Trim(Conversions.ToString(FieldValue("it_etc7") + ""));
			etc8 = Strings.Trim(Conversions.ToString(FieldValue("it_etc8") + ""));
			etc9 = Strings.Trim(Conversions.ToString(FieldValue("it_etc9") + ""));
			etc10 = Strings.Trim(Conversions.ToString(FieldValue("it_etc10") + ""));
			dc = Strings.Trim(Conversions.ToString(FieldValue("it_dc") + ""));
			indate = Strings.Trim(Conversions.ToString(FieldValue("it_indate") + ""));
			update = Strings.Trim(Conversions.ToString(FieldValue("it_update") + ""));
			dcdate = Strings.Trim(Conversions.ToString(FieldValue("it_dcdate") + ""));
			upuser = Strings.Trim(Conversions.ToString(FieldValue("it_upuser") + ""));
			dcuser = Strings.Trim(Conversions.ToString(FieldValue("it_dcuser") + ""));
			// For a missing column, IsDBNull(null) is false and the byte[] cast of null also gives
			// null.
			insign = BtData(FieldValue("it_insign"));
			upsign = BtData(FieldValue("it_upsign"));
			dcsign = BtData(FieldValue("it_dcsign"));
			incert = Strings.Trim(Conversions.ToString(FieldValue("it_incert") + ""));
			upcert = Strings.Trim(Conversions.ToString(FieldValue("it_upcert") + ""));
			dccert = Strings.Trim(Conversions.ToString(FieldValue("it_dccert") + ""));
			etc11 = Strings.Trim(Conversions.ToString(FieldValue("it_etc11") + ""));
			etc12 = Strings.Trim(Conversions.ToString(FieldValue("it_etc12") + ""));
			etc13 = Strings.Trim(Conversions.ToString(FieldValue("it_etc13") + ""));
			etc14 = Strings.Trim(Conversions.ToString(FieldValue("it_etc14") + ""));
			etc15 = Strings.Trim(Conversions.ToString(FieldValue("it_etc15") + ""));
			enctype = Strings.Trim(Conversions.ToString(FieldValue("it_enctype") + ""));
			birthday = Strings.Trim(Conversions.ToString(FieldValue("it_birthday") + ""));
			sex = Strings.Trim(Conversions.ToString(FieldValue("it_sex") + ""));
			highrisk = Strings.Trim(Conversions.ToString(FieldValue("it_highrisk") + ""));
			etc16 = Strings.Trim(Conversions.ToString(FieldValue("it_etc16") + ""));
			etc17 = Strings.Trim(Conversions.ToString(FieldValue("it_etc17") + ""));
			etc18 = Strings.Trim(Conversions.ToString(FieldValue("it_etc18") + ""));
			etc19 = Strings.Trim(Conversions.ToString(FieldValue("it_etc19") + ""));
			etc20 = Strings.Trim(Conversions.ToString(FieldValue("it_etc20") + ""));
			guardianname = Strings.Trim(Conversions.ToString(FieldValue("it_guardianname") + ""));
			guardiantel = Strings.Trim(Conversions.ToString(FieldValue("it_guardiantel") + ""));
			guardianname2 = Strings.Trim(Conversions.ToString(FieldValue("it_guardianname2") + ""));
			guardiantel2 = Strings.Trim(Conversions.ToString(FieldValue("it_guardiantel2") + ""));
			etc21 = Strings.Trim(Conversions.ToString(FieldValue("it_etc21") + ""));
		}

		/// <summary>
		/// 불완전 데이터 세트
		/// </summary>
		public static List<(ItModel it, IncompleteModel ic)> GetTewonList(string sYmd, string eYmd)
		{
			// Returns every discharged admission in the range, each paired with its
			// incomplete-chart record; when none exists the incomplete columns come back NULL.
			string sql = $@"
SELECT it_chart, it_suname, it_sex, it_birthday, it_ibymd, it_teymd, 
      ( SELECT CONCAT(bsh_bscode, '|', bsh_jinchal) 
        FROM bsh 
        WHERE bsh_chart = it_chart 
        AND bsh_ibymd = it_ibymd 
        AND bsh_ymd <= it_teymd 
        ORDER BY bsh_ymd DESC LIMIT 1
      ) bshdata,
      incomplete.*
FROM it
LEFT JOIN incomplete
ON it_chart = ic_chart
AND it_ibymd = ic_ibymd
WHERE it_teymd >= '{MySqlHelper.EscapeString(sYmd ?? "")}'
AND it_teymd <= '{MySqlHelper.EscapeString(eYmd ?? "")}'
GROUP BY it_auto ";

			// The using block disposes the reader when the method returns from inside it. GROUP BY
			// it_auto keeps one row per admission even when several incomplete rows match it.
			using (var dr = My_Reader(myCon, sql, WSREC.DBDir))
			{
				var dataList = new List<(ItModel, IncompleteModel)>();

				while (dr.Read())
				{
					// new ItModel() starts with null strings and zero numbers, unlike the empty
					// strings the DataRow constructor produces, so fields the reader leaves unset
					// stay null.
					ItModel model = new ItModel();
					IncompleteModel incomplateModel = new IncompleteModel(dr);
					DataReaderEx.SetFieldsFromStruct(ref model, dr);
					// A patient with no bsh row on or before the discharge date yields an empty
					// bshdata, so bscode becomes "" and jinchal comes from get() at index 1 of a
					// one-element array.
					var bshdata = Strings.Trim(Conversions.ToString(dr["bshdata"] + ""));
					// The subquery concatenates code and department with '|', so index 0 is the
					// code and index 1 the department.
					var bshdatas = bshdata?.Split('|');
					model.bscode = bshdatas[0];
					model.jinchal = modCommon.@get(bshdatas, 1);
					// The tuple order, ItModel then IncompleteModel, matches the declared return
					// type, so callers can read it and ic by name.
					dataList.Add((model, incomplateModel));
				}

				// An empty date range, or one with no discharges, returns an empty list rather
				// than null.
				return dataList;
			}
		}
	}
}
