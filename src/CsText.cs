/*
 * Maps short code strings to display text, or in one method to a pattern string, through static
 * switch lookups that share no state. Each method stands alone and can be called in any order.
 * Every lookup except GetIbYuhyungText returns null for an unrecognised code. Only GetNmsgDisIndex
 * and GetPsyString upper-case their input before matching, so the other lookups are
 * case-sensitive.
 */
using System;
using Microsoft.VisualBasic;

namespace lanviNix
{

public class CsText
{

  /// <summary>
  /// Does nothing, because every member is static and instances carry no state.
  /// </summary>
  public CsText() {
  }

  /// <summary>
  /// The ibwon flag selects one of two tables. When it is true, only "1" and "C" are recognised.
  /// "1" yields different text than in the false branch, while "C" yields the same text in both.
  /// Any other value, including null, returns null.
  /// </summary>
  public static string GetJinryoGubun(bool ibwon, string value) {
    if (ibwon) {
      switch (value) {
      case "1": return "보류";
      case "C": return "대면진료(국비지원대상)";
      default: return null;
      }
    }

    // Reached only when ibwon is false. Matching is exact, so a lowercase "c" falls through to
    // null.
    switch (value) {
      case "1": return "전화상담";
		  case "2": return "전화상담-호흡기감염증상";
		  case "3": return "호흡기전담클리닉 진료";
		  case "4": return "건강진단결과서 발급";
		  case "5": return "코로나19 재택치료";
		  case "6": return "코로나19 외래진료센터";
		  case "7": return "재택(전화상담)-지자체주도형";
		  case "8": return "재택(전화상담)-처방형";
		  case "9": return "재택(전화상담)-의료상담센터형";
		  case "A": return "신속항원검사 확진후 처방";
		  case "B": return "신속항원검사 확진후 처방(타상병)";
		  case "D": return "노인요양시설전담반(국비지원대상)";
		  case "E": return "요양시설입소 코로나19 확진자";
		  case "F": return "원스톱 진료기관 통합진료";
		  case "G": return "정신(요양,재활)시설 기동전담반";
		  case "H": return "장애인거주시설 기동전담반";
		  case "I": return "비대면진료 시범사업";
		  case "C": return "대면진료(국비지원대상)";

		  default: return null;
    }
  }

  
	/// <summary>
	/// Exact, case-sensitive match: "V" is recognised but "v" returns null. Codes not listed, such
	/// as "1" or "Q", also return null.
	/// </summary>
	public static string GetSanghaeText(string code) {
		switch (code) {
			case "2": return "보훈 상이처외 일반진료";
			case "3": return "문제의약품 재처방";
			case "4": return "기타 타상병진료";
			case "5": return "코로나19본인부담지원대상";
			case "V": return "V로 시작되는 상병";
			case "W": return "W로 시작되는 상병";
			case "X": return "X로 시작되는 상병";
			case "Y": return "Y로 시작되는 상병";
			case "C": return "양한방협진";
			case "D": return "자연분만중 기왕증진료";
			case "E": return "정신과입원중 타상병진료";
			case "F": return "암,중증,산정특례 타상병진료";
			case "G": return "산모명세서와 분리청구하는 신생아 진료분";
			case "H": return "의료급여 예약검사실시";
			case "I": return "희귀난치성질환자 타상병진료";
			case "J": return "장기요양기관에서 원외처방";
			case "K": return "타법령(산재,자보)입원중 타상병진료";
			case "L": return "결핵산정특례환자 가정간호(V231)";
			case "M": return "투석정액, 틀니 타상병진료";
			case "N": return "잠복결핵검진 타상병진료";
			case "O": return "의료급여정액 타상병진료";
			case "P": return "개방병원진료";
			case "R": return "사람유두종바이러스이외 타상병진료";
			case "S": return "장기등 기증자 장기적출이외 타상병진료";
			case "T": return "난임치료이외 타상병진료";
			case "U": return "주된 사고로 진료 중 다른 사고에 대한 진료";
			default: return null;
		}
	}

	/// <summary>
	/// Passes an empty specialKiho, so index "6" always gets the unnumbered default text of the
	/// inner switch.
	/// </summary>
	public static string GetNmsgDisIndex(string index) {
		return GetNmsgDisIndex(index, "");
	}

	public static string GetNmsgDisIndex(string index, string specialKiho) {
		// Upper-casing the index lets "a" and "A" select the same entry.
		switch (Strings.UCase(index)) 
		{
			case "1": return "희귀난치대상자";
			case "2": return "산정특례(희귀)등록대상자";
			case "3": return "차상위대상자";
			case "4": return "산정특례(암)등록대상자";
			case "5": return "산정특례(화상)등록대상자";
			case "6":
				// Trimming before matching lets padded values such as " 01" or "02 " select the
				// numbered text.
				switch (Strings.Trim(specialKiho)) {
					case "01":
					// Conversion.Val reads the leading number of the untrimmed value and skips
					// leading blanks. "01" becomes 1 and "02" becomes 2, so the text carries the
					// digit without its leading zero.
					case "02": return "제" + Conversion.Val(specialKiho) + "형 당뇨병환자 대상자";
					// Any other specialKiho, including an empty one, gets the text with no number.
					default: return "당뇨병환자 대상자";
				}
			case "7": return "동일성분 의약품 제한자";
			case "8": return "자가도뇨 카테타 대상자";
			case "9": return "산정특례(결핵)등록대상자";
			case "A": return "노인틀니 대상자(상악)";
			case "B": return "노인틀니 대상자(하악)";
			case "C": return "임플라트 대상자정보1";
			case "D": return "임플라트 대상자정보2";
			case "E": return "산정특례(극희귀)등록 대상자";
			case "F": return "산정특례(상세불명희귀)등록 대상자";
			case "G": return "보훈대상자";
			case "H": return "조산아 및 저체중출생아 등록대상자";
			case "I": return "산정특례(암)등록 대상자2";
			case "J": return "산정특례(암)등록 대상자3";
			case "K": return "산정특례(암)등록 대상자4";
			case "L": return "산정특례(암)등록 대상자5";
			case "M": return "요양기관별 산정특례(결핵)등록 대상자";
			case "N": return "산정특례(중증치매)등록 대상자";
			case "O": return "산정특례(중증난치)등록 대상자";
			case "P": return "산정특례(기타염색체)등록 대상자";
			case "Q": return "산정특례(잠복결핵)등록 대상자";

			default: return null;
		}
	}


  /// <summary>
  /// Returns a fixed pattern string per code. Several codes fall through to share one pattern:
  /// MS001 and MS002 both give "000", and JS005 to JS008 all give "00000000/00000000".
  /// </summary>
  public static string GetChamgoMask(string code) {
    switch (code) {
			case "MS001": 
			case "MS002": return "000";
			case "MS003": return "00";
			case "MS004": return "0000";
			case "MS005": return "000000000000/000000000000";
			case "MS006": return "00000000";
			case "MS007": return ">AAAAAA/AAA";
			case "MS008": return ">AAAAAA/AAA/AA/AA";
			case "MS009": return ">A/AA/AAA";
			case "MS010": return "Y";
			case "MT001": return "A";
			case "MT002": return "V000";
			case "MT003": return "00000000/0";
			case "MT004": return "Y";
			case "MT005": return "0000000000000";
			case "MT006": return "00";
			case "MT008": return "000000/00";
			case "MT009": return ">00/AAAAAAAA/A/A/00000000";
			case "MT010": return ">A/A/A/A/A/A/00000000";
			case "MT011": return ">A/A/A/A/A/00000000";
			case "MT012": return ">00/00/00/A/A/00000000";
			case "MT013": return ">000/000/AAAA/A/000/000/A/A/AAAAAA/A/A/A/A/A/A/AAAAAAAA/00000000";
			case "MT014": return ">000000000000000000";
			case "MT018": return ">AAAA";
			case "MT019": return ">AAAAAAAAAAAAA";
			case "MT020": return "00";
			// These three codes return null, the same as an unknown code. A caller therefore
			// cannot tell them apart from a missing entry by the result alone.
			case "MT021":
			case "MT022":
			case "MT023": return null;
			case "MT025": return "00000000/0.0";
			case "MT026": return "00000";
			case "MT027": return "0000";
			case "MT029": return "00";
			case "MT031": return ">00000000/A/AAAAAAAAA/0000000000/00000.00/000/0000000000";
			case "MT032": return "000000000000";
			case "MT066": return "0000000000000000000";
			case "MT999": return ">A/AAAAAAAAA/00000.00/000/000";
			case "JS002": return "00";
			case "JS003": 
			case "JS004": return "000000000000";
			case "JS005":
			case "JS006":
			case "JS007":
			case "JS008": return "00000000/00000000";
			case "JS010": return "000000000000";
			case "JS011": return ">AAAAA/AAAAA/AAAAA";
			case "JT001": return ">AAAAA";
			case "JT002": return "00/00000000";
			case "JT003": return "00000000/00000000";
			case "JT004": return "00/0000";
			case "JT005": return "00";
			case "JT007": return "00/00000000/0.0/00000000/0/00000000";
			case "JT013": return "00000000";
			default: 
				return null;
       } 
  }

  /// <summary>
  /// Upper-casing the input lets "nn001" match NN001.
  /// </summary>
  public static string GetPsyString(string gubun) {

    switch (Strings.UCase(gubun)) {
      case "NN001": return "개인정신치료I";
      case "NN002": return "개인정신치료II";
      case "NN003": return "개인정신치료III";
      case "NN004": return "개인정신치료IV";
      case "NN005": return "개인정신치료V";
      case "NN011": return "개인정신치료(지지요법)";
      case "NN012": return "개인정신치료(심층분석요법)";
      case "NN013": return "개인정신치료(집중요법)";
      case "NN021": return "집단정신치료지지표현적";
      case "NN022": return "집단정신치료역동상호작용적";
      case "NN023": return "집단정신치료(정신치료극)";
      case "NN040": return "작업및 오락요법";
      case "NN062": return "인지행동치료-집단";
      case "NN090": return "정신의학적재활요법";
      
      default: return null;
    }
  }

  public static string GetIbYuhyungText(string ibYuhyung) {
    switch (ibYuhyung) {
      case "11": return "자의입원";
      case "12": return "동의입원";
      case "21": return "보호입원";
      case "22": return "응급입원";
      case "23": return "행정입원";
      // Unknown codes give an empty string here rather than null, so a caller testing for null
      // will not catch them.
      default: return "";
    }
  }

}

}
