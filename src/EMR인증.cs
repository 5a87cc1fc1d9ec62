/*
 * Builds the text labels that an EMR-certification mode shows for orders and rooms. When
 * modCommon.BaseListR.EMR인증.사용 is off, inputs come back unchanged or as null. JyGubun decides,
 * from a drug class and two category codes, whether an order is a medication or injection, and
 * fills in an empty route label for it. HistoryBs loads one chart's bed-transfer history once. For
 * a given moment it finds the room the patient occupied and turns that room's type codes into a
 * label.
 */
using cspModels;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// EMR 인증평가용 코드 모음
    /// </summary>
    public class EMR인증
    {
        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public class JyGubun
        {
            /// <summary>
            /// True only when the feature is on, yakgu sorts at or above "3" ordinally, and the
            /// codes are "03" with "10" or "20", or "04" with any mCode. The comparison is
            /// character by character, so "5" passes but "10" fails.
            /// </summary>
            public static bool Is투약주사(string yakgu, string hCode, string mCode)
            {
                return (modCommon.BaseListR.EMR인증.사용
                    && string.CompareOrdinal(yakgu, "3") >= 0
                    && (hCode == "03" && (mCode == "10" || mCode == "20") || hCode == "04"));
            }
            
            public static string GetText(string gubun, string yakgu, string hCode, string mCode, string ysCode = null)
            {
                if (!modCommon.BaseListR.EMR인증.사용)
                {
                    return gubun;
                }

                // Only an empty yakgu is looked up from the ys_yakgu row for ysCode. A null yakgu
                // is not looked up and sorts below "3", so the order is not treated as medication.
                if (yakgu == "")
                {
                    yakgu = YsData.GetModel("ys_yakgu", $"And ys_code = '{Escape(ysCode)}'", false).yakgu;
                }

                if (Is투약주사(yakgu, hCode, mCode))
                {
                    // A gubun the caller already supplied is never overwritten, and codes outside
                    // the switch leave an empty gubun empty.
                    if (gubun == "")
                    {
                        switch (hCode)
                        {
                            case "03":
                                switch (mCode)
                                {
                                    case "10":
                                        gubun = "경구";
                                        break;

                                    case "20":
                                        gubun = "외용";
                                        break;
                                }
                                break;

                            case "04":
                                gubun = "주사";
                                break;
                        }
                    }
                }

                return gubun;
            }
        }

        public class HistoryBs
        {
            /// <summary>
            /// Both lists are filled only by the constructor when the feature is on. Otherwise they
            /// stay null, and the public lookup returns before reading them.
            /// </summary>
            readonly List<BsModel> bsList;
            readonly List<BshModel> bshList;

            public HistoryBs(string chart)
            {
                if (modCommon.BaseListR.EMR인증.사용)
                {
                    bsList = BsData.GetList("bs_dong, bs_sil, bs_symd, bs_eymd, bs_gubun, bs_yewe", null);
                    bshList = BshData.GetList("bsh_chart, bsh_ymd, bsh_time, bsh_bscode", $"AND bsh_chart = '{Escape(chart)}'");
                }
            }

            public string GetBsSilText(string dateStr)
            {
                if (!modCommon.BaseListR.EMR인증.사용)
                {
                    return null;
                }

                var dt = modCommon.getDate(dateStr);
                var dtStr = dt.ToString("yyyyMMdd");

                // Keeps history rows at or before the target moment (an earlier day at any time, or
                // the same day up to the target time), latest first.
                var bshListTemp = bshList.Where(s => string.CompareOrdinal(s.ymd, dtStr) < 0 | (s.ymd == dtStr & string.CompareOrdinal(s.time, dt.ToString("HHmm")) <= 0)).OrderByDescending(s => s.ymd).ThenByDescending(s => s.time).Select(s => s.bscode).ToList();

                if (bshListTemp.Count == 0)
                {
                    return null;
                }
                else
                {
                    // The first element is the latest bed move, the room in effect at the target.
                    var bscode = bshListTemp[0];

                    // The bed code holds the ward in its first three characters and the room in
                    // the next four, so "W011203" gives dong "W01" and sil "1203".
                    var dong = Microsoft.VisualBasic.Strings.Left(bscode, 3);
                    var sil = Microsoft.VisualBasic.Strings.Mid(bscode, 4, 4);

                    // Keeps room rows whose start-to-end day range covers the target day; when
                    // periods overlap, the latest start wins.
                    var bsListTemp = bsList.Where(s => s.dong == dong && s.sil == sil && string.CompareOrdinal(s.symd, dtStr) <= 0 && string.CompareOrdinal(s.eymd, dtStr) >= 0).OrderByDescending(s => s.symd).ToList();

                    if (bsListTemp.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return GetBsSilText(bsListTemp[0]);
                    }
                }
            }

            private string GetBsSilText(BsModel bs)
            {
                // A gubun of "7" gives the emergency-room label whatever yewe holds, and any
                // unrecognised yewe value falls back to a general ward.
                switch (bs.gubun)
                {
                    case "7":
                        return "응급실";

                    default:
                        switch (bs.yewe)
                        {
                            case "1":
                                return "ICU";

                            case "2":
                                return "격리병실";

                            case "3":
                                return "1인무균치료실";

                            case "4":
                                return "다인무균치료실";

                            case "5":
                                return "신생아실";

                            case "6":
                                return "폐쇄병실(병동)";

                            default:
                                return "일반병실";
                        }
                }
            }
        }
    }
}
