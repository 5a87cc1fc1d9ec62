/*
 * Request kinds with explicit codes; each name has a section prefix, and most codes in a section
 * share a leading digit, such as 101–113 for 진료 and 201–253 for 병동.
 */
namespace lanviNix
{
	public enum RequestKind
	{
		/// <summary>
		/// No member is 0, so default(RequestKind) and casts of unknown integers give unnamed
		/// values; Enum.IsDefined can detect these.
		/// </summary>
		진료_진료기록 = 101,

		진료_경과기록 = 102,

		진료_의사지시기록 = 103,

		진료_수술경과기록 = 104,

		진료_수술간호기록 = 105,

		진료_초진차트 = 106,

		진료_한방진료기록 = 111,

		진료_한방경과기록 = 112,

		진료_한방의사지시기록 = 113,

		진료_정신과_개인정신치료_초기면담 = 121,

		진료_정신과_개인정신치료_종결면담 = 122,

		진료_정신과_인지치료 = 131,

		진료_정신과_표현예술치료_최종평가 = 132,

		병동_간호기록 = 201,

		병동_VitalSign = 202,

		병동_투약주사기록 = 203,

		병동_장기요양점검표 = 251,

		병동_폐렴점검표 = 252,

		병동_패혈증점검표 = 253,

		지원_약국처리기록 = 310,

		지원_주사실처리기록 = 320,

		지원_검사실처리기록 = 330,

		지원_물리치료실처리기록 = 340,

		지원_물리치료경과기록 = 341,

		지원_방사선실처리기록 = 350,

		지원_방사선판독기록 = 390,

		/// <summary>
		/// 3100 breaks the three-digit 3xx pattern of the other 지원 codes.
		/// </summary>
		지원_영양실처리기록 = 3100,

		제증명_제증명 = 401,

		제증명_동의서 = 410,

		제증명_동의서_처방해석3 = 413,

		EMR서식 = 501,

		정신_가족치료 = 621,

		정신_정신과응급치료 = 622,

		/// <summary>
		/// 6050 is declared before 6001–6005, so the declaration order here differs from the
		/// numeric order.
		/// </summary>
		정신_격리강박기록지 = 6050,

		정신_개인정신치료I = 6001,

		정신_개인정신치료II = 6002,

		정신_개인정신치료III = 6003,

		정신_개인정신치료IV = 6004,

		정신_개인정신치료V = 6005,

		정신_일반집단정신치료 = 6021,

		정신_분석집단정신치료 = 6022,

		정신_집단정신치료_정신치료극 = 6023,
        
		정신_작업및오락요법 = 6040,

		정신_정신의학적재활요법 = 6090,

		공통_낙상위험도평가도구 = 710,

		공통_낙상사고발생보고서 = 711,

		공통_욕창위험도평가기록지 = 720,

		공통_통증정도평가기록지 = 730,

		공통_MMSE = 740,

		공통_GDS = 750,

		공통_CDR = 760,

		공통_중증도판정도구 = 770,

		공통_사용자서식 = 780,

		태블릿_TABLET_PC_초진 = 900,
        
		태블릿_TABLET_PC_경과 = 901
    }
}
