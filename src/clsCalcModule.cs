/*
 * Chooses which of many code-seek routines handles a record and maps item codes to a category
 * code. hmCodeSeek and hmCodeSeekH read a source flag (dbSde), a type code (Yuhyung), an
 * eight-digit yyyymmdd date string (Ymd) and several Y/N switches. They then call one routine, or
 * two in the new-DRG case, passing on their ref arguments so that routine fills the codes, the
 * four amounts, U100, Gu and Gasan. The methods keep no state of their own, and results reach the
 * caller only through ref parameters. bigupHangMok is a pure lookup from an hCode/mCode pair to
 * "10", "20" or "30".
 */
using cspCalculateStructure;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace lanviNix
{
	public partial class clsCalcModule
	{
		public clsCalcModule()
		{
		}

		/// <summary>
		/// Each Ymd test is a plain string comparison, so it orders dates correctly only when Ymd
		/// is an eight-digit yyyymmdd value; switches are upper-cased, so "y" counts as "Y".
		/// </summary>
		public static void hmCodeSeek(string dbSde, string Ymd, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, [Optional, DefaultParameterValue("")] string LTCDRG, [Optional, DefaultParameterValue("")] string notWDRG, [Optional, DefaultParameterValue("")] string tewonYak, [Optional, DefaultParameterValue("")] string Sw23, [Optional, DefaultParameterValue("")] string Sw5, [Optional, DefaultParameterValue("")] string Sw18, [Optional, DefaultParameterValue("")] string Npyn, [Optional, DefaultParameterValue("")] string Tusukyn, [Optional, DefaultParameterValue("0")] string npAddSuga, [Optional, DefaultParameterValue("0")] string infectSupervision, [Optional, DefaultParameterValue("0")] string safeSupervision, [Optional, DefaultParameterValue("0")] string npNot, [Optional, DefaultParameterValue("0")] string hemoNot, [Optional, DefaultParameterValue("N")] string Sw1, [Optional, DefaultParameterValue(false)] bool drgNew, [Optional, DefaultParameterValue("0")] string drgIndex, [Optional, DefaultParameterValue("")] string ohCode, [Optional, DefaultParameterValue("")] string omCode, [Optional, DefaultParameterValue("")] ref string dhCode, [Optional, DefaultParameterValue("")] ref string dmCode)
		{
			if (Strings.Trim(dbSde) == "")
			{
				// A blank source falls into the "E" path. Only this local copy changes, and a
				// non-blank value is passed on to the callees untrimmed.
				dbSde = "E";
			}

			// "E" and "C" share the lookup branch below; every other source value goes to
			// DISKHMCodeSeek.
			if (Strings.UCase(Strings.Trim(dbSde)) == "E" | Strings.UCase(Strings.Trim(dbSde)) == "C")
			{
				switch (Strings.Trim(Yuhyung))
				{
					case "07":
					{
						// Example: Sw5 "y", Ymd "20200105", LTCDRG "" takes the 20191101 routine;
						// LTCDRG "1" or a date before "20191101" takes EDIJaboHMCodeSeek.
						if ((Strings.UCase(Sw5) == "Y" && String.Compare(Strings.Trim(Ymd), "20191101") >= 0) && Strings.Trim(LTCDRG) != "1")
						{
							EDIJaboHMCodeSeek20191101(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}
						else
						{
							EDIJaboHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}

						break;
					}

					case "08":
					{
						// The Sw5 test comes first, so when both Sw5 and Sw18 are "Y" on or after
						// 20220401, the 20220401 routine wins. The Sw18 routine runs only when
						// that test fails, the date is on or after 20091228 and notWDRG is not
						// "1".
						if ((Strings.UCase(Sw5) == "Y" && String.Compare(Strings.Trim(Ymd), "20220401") >= 0) && Strings.Trim(LTCDRG) != "1")
						{
							EDISanjaeHMCodeSeek20220401(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}
						else if ((Strings.UCase(Sw18) == "Y" && String.Compare(Strings.Trim(Ymd), "20091228") >= 0) && Strings.Trim(notWDRG) != "1")
						{
							EDIWDRGHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}
						else
						{
							EDISanjaeHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}

						break;
					}

					default:
					{
						// The branches below are tried in order and the first match wins. With Sw5
						// "Y" and a date from 20080101 through 20191031, neither Sw5 branch
						// matches and control falls to the Sw18 test. Example: Ymd "20150101", Sw5
						// "Y", Sw18 "Y", notWDRG "" reaches EDIWDRGHMCodeSeek.
						if (Strings.UCase(Sw5) == "Y" && String.Compare(Strings.Trim(Ymd), "20080101") < 0)
						{
							EDILDRGHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}
						else if (Strings.UCase(Sw5) == "Y" && String.Compare(Strings.Trim(Ymd), "20191101") >= 0)
						{
							// LTCDRG "1" sends a record that would otherwise take the Sw5 route to
							// the general EDIHMCodeSeek.
							if (Strings.Trim(LTCDRG) == "1")
							{
								EDIHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
							else
							{
								EDILDRGHMCodeSeek090(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
						}
						else if (Strings.UCase(Sw18) == "Y" && String.Compare(Strings.Trim(Ymd), "20091228") >= 0)
						{
							if (Strings.Trim(notWDRG) == "1")
							{
								EDIHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
							else
							{
								EDIWDRGHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
						}
						else if (Strings.UCase(Npyn) == "Y")
						{
							// Only this routine receives npAddSuga, infectSupervision,
							// safeSupervision, Ymd and npNot.
							EDINpHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23, npAddSuga, infectSupervision, safeSupervision, Ymd, npNot);
						}
						else if (String.Compare(Strings.Trim(Ymd), "20140901") >= 0 & Strings.UCase(Tusukyn) == "Y")
						{
							// Requires both a date on or after 20140901 and Tusukyn "Y"; only this
							// routine receives hemoNot.
							EDITusukHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23, Ymd, hemoNot);
						}
						else if (Strings.UCase(Sw1) == "Y" && drgNew)
						{
							// drgIndex "1" runs the general lookup, and "2" runs the category
							// lookup. Its default "0", and any other value, runs EDIDRGHMCodeSeek.
							// The category and DRG routines receive only the four code refs.
							switch (Strings.Trim(drgIndex))
							{
								case "1":
									EDIHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
									break;
								case "2":
									EDIDRGCategoryHMCodeSeek(ref hCode, ref mCode, ref ehCode, ref emCode);
									break;
								default:
									EDIDRGHMCodeSeek(ref hCode, ref mCode, ref ehCode, ref emCode);
									break;
							}

							// The second lookup sends ohCode, omCode, dhCode and dmCode as the
							// code slots. ohCode and omCode are this method's own copies, so a
							// change the callee makes to them stays here, while dhCode and dmCode
							// return to the caller. The amounts, U100, Gu and Gasan go by ref
							// again, so the caller sees whatever this call leaves in them.
							EDIHMCodeSeek(dbSde, Yuhyung, Gongsang, ref ohCode, ref omCode, ref dhCode, ref dmCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}
						else
						{
							EDIHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}

						break;
					}
				}
			}
			else
			{
				// Any source other than "E" or "C" is handled here, whatever the type code or
				// switches.
				DISKHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
			}
		}

		/// <summary>
		/// Unlike hmCodeSeek, only "E" takes the lookup branch, so "C" goes to DISKHMCodeSeekH.
		/// Types "07" and "08" need no date or switch test, and the only date cut-off is 20240801.
		/// </summary>
		public static void hmCodeSeekH(string dbSde, string Ymd, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "", string Sw5 = "", string Sw18 = "", string Npyn = "", string Tusukyn = "")
		{
			if (Strings.Trim(dbSde) == "")
			{
				dbSde = "E";
			}

			if (Strings.UCase(Strings.Trim(dbSde)) == "E")
			{
				switch (Strings.Trim(Yuhyung))
				{
					case "07":
					{
						EDIJaboHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						break;
					}

					case "08":
					{
						EDISanjaeHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						break;
					}

					default:
					{
						// Example: Sw5 "Y" with Ymd "20240731" runs EDIHMCodeSeekH. Ymd "20240801"
						// with LTCDRG "" runs EDILDRGHMCodeSeekH.
						if (Strings.UCase(Sw5) == "Y" && String.Compare(Strings.Trim(Ymd), "20240801") >= 0)
						{
							if (Strings.Trim(LTCDRG) == "1")
							{
								EDIHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
							else
							{
								EDILDRGHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
							}
						}
						else
						{
							EDIHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
						}

						break;
					}
				}
			}
			else
			{
				DISKHMCodeSeekH(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23);
			}
		}

		/// <summary>
		/// Every branch assigns returnFunction, so the result is always "10", "20" or "30". hCode
		/// is trimmed before matching, and any hCode not listed, blank included, gives "10".
		/// </summary>
		private static string bigupHangMok(string hCode, string mCode)
		{
			string returnFunction;
			string hanHak;

			switch (Strings.Trim(hCode))
			{
				case "01":
				{
					returnFunction = "20";
					break;
				}

				case "02":
				{
					// mCode is not trimmed here, unlike the other branches, so " 91" gives "20"
					// while "91" gives "30".
					if (Strings.Left(mCode, 1) == "9")
						returnFunction = "30";
					else
						returnFunction = "20";
					break;
				}

				case "03":
				{
					hanHak = Strings.Trim(mCode);
					// "03" and "04" fall back to "10" rather than "20", and their lists differ:
					// "22" counts only under "03" and "41" only under "04".
					if (hanHak == "15" || hanHak == "22" || hanHak == "25" || hanHak == "35")
						returnFunction = "30";
					else
						returnFunction = "10";
					break;
				}

				case "04":
				{
					hanHak = Strings.Trim(mCode);
					if (hanHak == "15" || hanHak == "25" || hanHak == "35" || hanHak == "41")
						returnFunction = "30";
					else
						returnFunction = "10";
					break;
				}

				// Types "05" to "07" share one rule: only mCode "11" gives "30".
				case "05":
				case "06":
				case "07":
				{
					hanHak = Strings.Trim(mCode);
					if (hanHak == "11")
						returnFunction = "30";
					else
						returnFunction = "20";
					break;
				}

				case "08":
				{
					hanHak = Strings.Trim(mCode);
					// Example: mCode "26" gives "30", while "13", which is not listed, gives "20".
					switch (hanHak)
					{
                        case "11":
                        case "12":
                        case "21":
                        case "26":
                        case "27":
                        case "31":
                        case "32":
                        case "41":
                        {
                            returnFunction = "30";
                                break;
                        }

                        default:
                        {
                            returnFunction = "20";
							break;
						}
					}

					break;
				}

				case "09":
				{
					hanHak = Strings.Trim(mCode);
					// The list skips "22" and "30", so under hCode "09" those mCodes give "20".
					switch (hanHak)
					{
						case "11":
						case "12":
						case "13":
						case "21":
						case "23":
						case "24":
						case "25":
						case "26":
						case "27":
						case "28":
						case "29":
						case "31":
						{
							returnFunction = "30";
								break;
						}

						default:
						{
							returnFunction = "20";
							break;
						}
					}

					break;
				}

				case "10":
				{
					hanHak = Strings.Trim(mCode);
					// Under hCode "10", "20" to "22" give "30" as well as "11" to "14".
					switch (hanHak)
					{
						case "11":
						case "12":
						case "13":
						case "14":
						case "20":
						case "21":
						case "22":
						{
							returnFunction = "30";
								break;
						}

						default:
						{
							returnFunction = "20";
							break;
						}
					}

					break;
				}

				case "11":
				{
					hanHak = Strings.Trim(mCode);
					// mCode "14" gives "30" here but "20" under hCode "12", whose list stops at
					// "13".
					if (hanHak == "11" || hanHak == "12" || hanHak == "13" || hanHak == "14")
						returnFunction = "30";
					else
						returnFunction = "20";
					break;
				}

				case "12":
				{
					hanHak = Strings.Trim(mCode);
					if (hanHak == "11" || hanHak == "12" || hanHak == "13")
						returnFunction = "30";
					else
						returnFunction = "20";
					break;
				}

				default:
				{
					// Any hCode not matched above, such as "13" or "00", gives "10".
					returnFunction = "10";
					break;
				}
			}

			return returnFunction;
		}
	}
}
