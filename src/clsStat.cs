/*
 * Looks up a report code for a program name and, when one is found, loads a class from an external
 * assembly by reflection and late-binds to its TongMain_sub method, passing the caller's structure
 * and the code. GetCodeByName is the only source of that code, so an unknown name makes FormLoad
 * do nothing.
 */
#nullable disable

using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	public class clsStat
	{
		public static void FormLoad(object userStructrue, string progNm, bool Hanbang = false)
		{
			string text = clsStat.GetCodeByName(progNm, Hanbang);
			if (text != "")
			{
				object obj = RuntimeHelpers.GetObjectValue(modCommon.DllReflection("cspStat.dll", "clsStat"));
				object[] array = new object[]
				{
					userStructrue,
					text
				};
				object[] array2 = array;
				bool[] array3 = new bool[]
				{
					true,
					true
				};
				bool[] copyBack = array3;
				// Both copy-back flags are true, so the late call writes any by-reference argument
				// changes back into the array. array2 is the same array instance, which lets the
				// lines below read them.
				NewLateBinding.LateCall(obj, null, "TongMain_sub", array, null, null, array3, true);
				if (copyBack[0])
				{
					userStructrue = RuntimeHelpers.GetObjectValue(array2[0]);
				}
				if (copyBack[1])
				{
					text = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[1]), typeof(string));
				}
			}
		}

		public static string GetCodeByName(string programName, bool Hanbang = false)
		{
			string result;
			switch (programName)
			{
				case "청구상병별통계":
					// Hanbang picks an alternate code for most names, e.g. "청구상병별통계" gives
					// "J0J1000008" when true and "J0J1000002" when false.
					result = (Hanbang ? "J0J1000008" : "J0J1000002");
					break;
				case "청구행위별통계":
					result = (Hanbang ? "J0J1000009" : "J0J1000003");
					break;
				case "청구과목별통계":
					result = (Hanbang ? "J0J1000010" : "J0J1000004");
					break;
				case "상병별통계":
					result = (Hanbang ? "J0J2000020" : "J0J2000002");
					break;
				case "약수가통계":
					result = (Hanbang ? "J0J2000021" : "J0J2000003");
					break;
				// Some names map to one code whatever Hanbang is.
				case "특정약품소모대장":
					result = "J0J2000004";
					break;
				case "지역별통계":
					result = (Hanbang ? "J0J2000023" : "J0J2000005");
					break;
				case "연령별통계":
					result = (Hanbang ? "J0J2000024" : "J0J2000006");
					break;
				case "진료비현황":
					result = (Hanbang ? "J0J2000025" : "J0J2000007");
					break;
				case "외래진료현황":
					result = (Hanbang ? "J0J2000026" : "J0J2000008");
					break;
				case "시설기호별통계":
					result = (Hanbang ? "J0J2000027" : "J0J2000009");
					break;
				case "정신현황조사표":
					result = "J0J2000010";
					break;
				case "수납현황":
					result = "J0J3000002";
					break;
				case "미수금현황":
					result = "J0J3000003";
					break;
				case "수납집계":
					result = "J0J3000004";
					break;
				case "일일진료실적보고서":
					result = "J0J3000005";
					break;
				// Unmatched names, including null, fall here. The empty result is what makes
				// FormLoad skip the late call.
				default:
					result = "";
					break;
			}
			return result;
		}
	}
}
