/*
 * Supplies the fixed catalogue of record kinds and the display names of their index groups.
 * GetList builds a new list on each call: 54 base entries, plus 13 more when a setup value equals
 * "3". Each entry carries a group index, a code within that group, a category label and a display
 * name. IndexToString converts a group index into its heading text, and it also knows indices that
 * GetList never produces.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	/// <summary>
	/// Stateless holder of static lookup data; it has no fields, so calls do not affect one
	/// another.
	/// </summary>
	public class EmrViewerData
	{
		/// <summary>
		/// The order of the result is the order written below, with the optional group appended
		/// last. Nothing is cached, so each call pays for building the list again.
		/// </summary>
		public static List<EmrViewerModel> GetList()
		{
			// A new list per call means a caller may sort or remove entries without changing what
			// later calls return.
			List<EmrViewerModel> list = new List<EmrViewerModel>();
			// The index and code pair does not identify one entry: "02"/"06" and "03"/"50" each
			// appear twice, so matching on that pair can return several rows. Codes are strings
			// such as "01_2", "100" and "NN021", so sorting by code is lexical; for example, "100"
			// sorts before "11".
			list.AddRange(new EmrViewerModel[54]
			{
				new EmrViewerModel
				{
					// The gubun text is a label separate from the group heading. Index "03" rows
					// carry the same gubun as index "01" rows, while IndexToString("03") returns a
					// different heading.
					index = "01",
					code = "00",
					gubun = "기본",
					name = "초진차트"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "01",
					gubun = "기본",
					name = "진료기록지"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "02",
					gubun = "기본",
					name = "경과기록지"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "03",
					gubun = "기본",
					name = "의사지시기록"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "04",
					gubun = "기본",
					name = "PRN"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "05",
					gubun = "기본",
					name = "협진기록지"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "11",
					gubun = "기본",
					name = "한방진료기록지"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "12",
					gubun = "기본",
					name = "한방경과기록지"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "13",
					gubun = "기본",
					name = "한방의사지시기록"
				},
				new EmrViewerModel
				{
					index = "01",
					code = "20",
					gubun = "기본",
					name = "Transfer Note(입원)"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "01",
					gubun = "병동기록지",
					name = "간호기록지(입원)"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "01_2",
					gubun = "병동기록지",
					name = "간호기록지(외래)"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "02",
					gubun = "병동기록지",
					name = "투약주사기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "03",
					gubun = "병동기록지",
					name = "바이탈사인지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "04",
					gubun = "병동기록지",
					name = "간호및처치기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "05",
					gubun = "병동기록지",
					name = "임상관찰기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "06",
					gubun = "병동기록지",
					name = "I/O Sheet"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "06",
					gubun = "병동기록지",
					name = "인슐린"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "21",
					gubun = "병동기록지",
					name = "입퇴원간호기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "22",
					gubun = "병동기록지",
					name = "입퇴원기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "25",
					gubun = "병동기록지",
					name = "외출외박신청서"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "31",
					gubun = "병동기록지",
					name = "한방투약기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "32",
					gubun = "병동기록지",
					name = "한방간호처치기록지"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "50",
					gubun = "병동기록지",
					name = "DRG점검표"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "51",
					gubun = "병동기록지",
					name = "장기요양점검표"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "52",
					gubun = "병동기록지",
					name = "폐렴점검표"
				},
				new EmrViewerModel
				{
					index = "02",
					code = "53",
					gubun = "병동기록지",
					name = "패혈증점검표"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "10",
					gubun = "기본",
					name = "약국처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "16",
					gubun = "기본",
					name = "탕제실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "20",
					gubun = "기본",
					name = "주사실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "30",
					gubun = "기본",
					name = "검사실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "36",
					gubun = "기본",
					name = "한방검사실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "40",
					gubun = "기본",
					name = "물리치료실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "41",
					gubun = "기본",
					name = "물리치료경과기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "46",
					gubun = "기본",
					name = "한방물리치료실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "50",
					gubun = "기본",
					name = "방사선처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "70",
					gubun = "기본",
					name = "검안실(기초 및 정밀 검사)"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "71",
					gubun = "기본",
					name = "검안실(수술 검사)"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "50",
					gubun = "기본",
					name = "방사선처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "80",
					gubun = "기본",
					name = "영양실처리기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "81",
					gubun = "기본",
					name = "치료식영양관리"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "90",
					gubun = "기본",
					name = "방사선판독기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "100",
					gubun = "기본",
					name = "수술경과기록"
				},
				new EmrViewerModel
				{
					index = "03",
					code = "101",
					gubun = "기본",
					name = "수술기록(OP Record)"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "10",
					gubun = "공통서식",
					name = "낙상위험도평가도구"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "102",
					gubun = "공통서식",
					name = "낙상위험도평가도구(보바스)"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "11",
					gubun = "공통서식",
					name = "낙상사고발생보고서"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "20",
					gubun = "공통서식",
					name = "욕창위험도평가기록지"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "202",
					gubun = "공통서식",
					name = "욕창위험도평가기록지v2"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "30",
					gubun = "공통서식",
					name = "통증정도평가기록지"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "40",
					gubun = "공통서식",
					name = "MMSE"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "401",
					gubun = "공통서식",
					name = "MMSE2"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "50",
					gubun = "공통서식",
					name = "GDS"
				},
				new EmrViewerModel
				{
					index = "07",
					code = "60",
					gubun = "공통서식",
					name = "CDR"
				}
			});
			// CompareString with TextCompare false is a binary comparison, so it returns 0 only
			// when Setup191 is exactly "3"; for example, " 3" or "03" do not match.
			if (Operators.CompareString(modCommon.WSREC.Setup191, "3", TextCompare: false) == 0)
			{
				// These 13 rows come after all base rows, so positional lookups into the first 54
				// entries are the same either way.
				list.AddRange(new EmrViewerModel[13]
				{
					new EmrViewerModel
					{
						// This group adds index "06" rows, and it is the only source of that index
						// in the list; without the setup value, IndexToString("06") has no
						// matching entries.
						index = "02",
						code = "RR",
						gubun = "정신과기록지",
						name = "격리강박기록지"
					},
					new EmrViewerModel
					{
						index = "02",
						code = "23",
						gubun = "정신과기록지",
						name = "간원서"
					},
					new EmrViewerModel
					{
						index = "02",
						code = "24",
						gubun = "정신과기록지",
						name = "간호력(정신과)"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN021",
						gubun = "정신과기록지",
						name = "일반집단정신치료"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN022",
						gubun = "정신과기록지",
						name = "분석집단정신치료"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN023",
						gubun = "정신과기록지",
						name = "집단정신치료(정신치료극)"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN040",
						gubun = "정신과기록지",
						name = "작업및오락요법"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN062",
						gubun = "정신과기록지",
						name = "인지행동치료-집단"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN001",
						gubun = "정신과기록지",
						name = "개인정신치료Ⅰ"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN002",
						gubun = "정신과기록지",
						name = "개인정신치료Ⅱ"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN003",
						gubun = "정신과기록지",
						name = "개인정신치료Ⅲ"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN004",
						gubun = "정신과기록지",
						name = "개인정신치료Ⅳ"
					},
					new EmrViewerModel
					{
						index = "06",
						code = "NN005",
						gubun = "정신과기록지",
						name = "개인정신치료Ⅴ"
					}
				});
			}
			// Holds 54 entries normally, or 67 when the setup condition matched.
			return list;
		}

		/// <summary>
		/// Maps a group index to its heading by exact string match. The isScan flag changes only
		/// the "05" result: ("05", true) gives "SCAN서식" and ("05", false) gives "EMR서식". Headings
		/// exist for "04", "05", "90" and "99", although GetList creates no entries with those
		/// indices.
		/// </summary>
		public static string IndexToString(string index, bool isScan = false)
		{
			string result;
			switch (index)
			{
			// Catches any index not listed, such as "08" or "1". A null index matches no case and
			// also lands here.
			default:
				result = "미등록";
				break;
			case "01":
				result = "진료기록";
				break;
			case "02":
				result = "간호기록";
				break;
			case "03":
				result = "지원실기록";
				break;
			case "04":
				result = "제증명";
				break;
			case "05":
				result = ((!isScan) ? "EMR서식" : "SCAN서식");
				break;
			case "06":
				result = "정신치료기록";
				break;
			case "07":
				result = "공통서식";
				break;
			case "90":
				result = "Tablet";
				break;
			case "99":
				result = "모바일";
				break;
			}
			return result;
		}
	}
}
