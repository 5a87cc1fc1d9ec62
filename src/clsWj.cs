/*
 * Reads patient records through WjData.GetModel and copies them into WjStruct values.
 * GetChartInfoModel adds an admission lookup for a date, which decides which sources fill the type
 * and doctor fields. GetData_Log and CheckChamgoChanged pass true as GetModel's last argument and
 * sort by wj_logauto descending. CheckChamgoChanged compares a newer logged note against the
 * caller's edited text.
 */
#nullable disable

using System;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
	public class clsWj
	{
		public static WjStruct GetChartInfoModel(string chart, string ymd)
		{
			WjModel model = WjData.GetModel(chart, "wj_suname, wj_sex, wj_birthday, wj_jinchal", null, false);
			// Takes the first admission entry for the date, or the type's default when the list is
			// empty.
			clsIt.Itch itch = clsIt.GetIbwonList(ymd, chart, "*").ElementAtOrDefault(0);
			WjStruct result = new WjStruct(model);
			result.itch = itch;
			result.sex = model.sex;
			// Val parses only the leading number within the first three characters and stops at
			// the first non-numeric one. A string with no leading number yields "0".
			result.age = Conversions.ToString(Conversion.Val(Strings.Left(modCommon.AgeCalculate(ymd, model.birthday), 3)));
			// A non-empty admission date selects inpatient values ("1"); otherwise weibgu is "2"
			// and the other values come from the latest bh record and the stored doctor.
			if (!string.IsNullOrEmpty(itch.ibYmd))
			{
				result.weibgu = "1";
				result.yuhyung = itch.yuhyung;
				result.jinchal = clsIt.getBshData(chart, ymd, "bsh_jinchal", itch.ibYmd);
			}
			else
			{
				result.weibgu = "2";
				result.yuhyung = BhData.GetModel_LastYmd(chart, ymd, "bh_yuhyung").yuhyung;
				result.jinchal = model.jinchal;
			}
			// The lookup uses the doctor stored on the patient row, not result.jinchal from the
			// admission branch.
			result.saup = clsKicho.GetDoctorInfo(model.jinchal, ymd, new string[]
			{
				"doctor_saup"
			}).saup;
			if (string.IsNullOrEmpty(result.saup))
			{
				result.saup = "01";
			}
			return result;
		}

		public static WjStruct GetData(string chart, params string[] columns)
		{
			WjStruct result;
			// Returns a struct with null strings and logAuto 0, without querying.
			if (string.IsNullOrEmpty(chart))
			{
				result = default(WjStruct);
			}
			else
			{
				string columns2 = Strings.Join(columns, ", ");
				// The chart is escaped before being formatted into the SQL filter.
				string extraWhereQuery = string.Format("AND wj_chart = '{0}'", MySqlHelper.EscapeString(chart));
				WjModel model = WjData.GetModel(chart, columns2, extraWhereQuery, false);
				result = new WjStruct(model);
			}
			return result;
		}

		public static WjStruct GetData_Log(string chart, params string[] columns)
		{
			string columns2 = Strings.Join(columns, ", ");
			WjModel model = WjData.GetModel(chart, columns2, "ORDER BY wj_logauto DESC", true);
			return new WjStruct(model);
		}

		public static int CheckChamgoChanged(string Chart, decimal logAuto, string ChamgoText)
		{
			int result;
			// 1 is returned whenever no prompt is shown.
			int num = 1;
			if (logAuto <= 0m)
			{
				result = num;
			}
			else
			{
				// Only log rows with a logauto above the caller's one, written after it was
				// loaded, are considered.
				WjModel model = WjData.GetModel(Chart, "wj_chamgo", string.Format("AND wj_logauto > {0} ORDER BY wj_logauto DESC", logAuto), true);
				if (model.hasData)
				{
					// Both texts lose trailing CR, LF and spaces, so differences only in trailing
					// whitespace do not prompt.
					ChamgoText = Strings.Trim(ChamgoText);
					if (!string.IsNullOrEmpty(model.chamgo))
					{
						model.chamgo = model.chamgo.TrimEnd(new char[]
						{
							'\r',
							'\n',
							' '
						});
					}
					if (ChamgoText != "")
					{
						ChamgoText = ChamgoText.TrimEnd(new char[]
						{
							'\r',
							'\n',
							' '
						});
					}
					// Prompts only when the stored note is non-empty and differs. The chosen
					// button's value becomes the result.
					if (!string.IsNullOrEmpty(model.chamgo) && model.chamgo != Strings.Trim(ChamgoText))
					{
						num = modCommon.MyMsg(string.Format("다른 위치에서 특이사항이 새로 작성되었습니다.\r\n\r\n▷ 기존 작성 내용\r\n  {0}\r\n\r\n▷ 현재 수정 내용\r\n  {1}\r\n\r\n- 작업하실 항목을 선택하세요. -", model.chamgo, ChamgoText), "덮어쓰기", "기존유지", "취소", 1, "샘플 업체 (주)");
					}
				}
				result = num;
			}
			return result;
		}

		public struct WjStruct
		{
			public WjStruct(WjModel wj)
			{
				// All fields are zeroed first because a struct constructor must assign every field
				// before calling an instance method.
				this = default(WjStruct);
				this.Conv_FromModel(wj);
			}

			public void Conv_FromModel(WjModel wj)
			{
				this.chart = wj.chart;
				this.suName = wj.suname;
				this.jinchal = wj.jinchal;
				this.sex = wj.sex;
				this.birthday = wj.birthday;
				this.tel = wj.tel;
				this.hpTel = wj.hptel;
				this.juso = wj.juso;
				this.post = wj.post;
				this.bunji = wj.bunji;
				this.chamgo = wj.chamgo;
				this.rtf = wj.rtf;
				// A checked cast, so a logAuto outside the int range throws OverflowException.
				this.logAuto = checked((int)wj.logAuto);
				this.enctype = wj.enctype;
				this.jumin = wj.jumin;
				this.fymd = wj.fymd;
			}

			public string saup;

			public string chart;

			public string suName;

			public string yuhyung;

			public string jinchal;

			public string weibgu;

			public string sex;

			public string age;

			public string birthday;

			public string tel;

			public string hpTel;

			public string juso;

			public string post;

			public string bunji;

			public string chamgo;

			public string rtf;

			public int logAuto;

			public string enctype;

			public string jumin;

			public string fymd;

			public clsIt.Itch itch;
		}
	}
}
