/*
 * Shared lookup helpers that query the cs2002 MySQL database through modCommon. Some pass
 * parameter objects; others build SQL strings from values escaped by SqlEsc. They check holidays,
 * build pipe-joined computer lists per department, and read guardian, case-type 07 closing-date
 * and long-term-care name data. GetChartInfoString calls JaboMagamYmd, yjKormyungSeek and
 * GetBohojaList and joins their results into a multi-line chart summary. Addorder_ComputerList
 * resolves the sub-department before calling ComputerListSeek. GetSanghaeList builds its pick list
 * from fixed codes without a query.
 */
using AutoMapper;
using ConvenientLib;
using cspModels.Cs2002;
using cspRepositories;
using cspVarSetup;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static cspVarSetup.clsVarSetup;

namespace lanviNix
{
    /// <summary>
    /// 공통 함수 모음
    /// </summary>
    public class clsCommon
    {
        /// <summary> SQL 문자열 값 이스케이프 </summary>
        internal static string SqlEsc(string value)
        {
            // A null value becomes an empty string before escaping, so callers can put the result
            // between quotes without checking for null.
            return MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary> 날짜 계산 등의 공휴일 체크... </summary>
        public static string GonghyuCheck(string Ymd)
        {
            string SQL = @"SELECT 1 FROM gh 
                WHERE gh_ymd = @Ymd 
                AND gh_saup = '00' ";

            // The date is trimmed and only business code '00' is checked; a scalar of 1 gives "Y"
            // and any other result gives "N".
            return modCommon.DpExecuteScalar<int>(modCommon.myCon, SQL, new { Ymd = Strings.Trim(Ymd) }, "cs2002") == 1 ? "Y" : "N";
        }

        /// <summary> 컴퓨터별 사용 부서 체크(장비장200) </summary>
        public static void ComputerListSeek(ref List<string> ListCom, string Bu = "-", string seBu = "")
        {
            // WHERE 1=1 lets each optional filter below be appended as a plain AND clause.
            string SQL = @"
SELECT computer_name FROM computer 
WHERE 1=1";

            // A Bu of "-" means no department filter; otherwise the first two characters of
            // computer_bigo are compared with the department code.
            if (Bu != "-") SQL += @"
AND LEFT(computer_bigo, 2) = @Bu ";

            if (Strings.Trim(seBu) != "")
            {
                // The sub-department filter is added only for departments 06 and 11; for any other
                // Bu a non-empty seBu is ignored.
                switch (Strings.Trim(Bu))
                {
                    case "06":
                        SQL += @"
AND MID(computer_bigo, 3, 2) = @seBu ";
                        break;

                    case "11":
                        // For department 11 a computer matches when positions 3-4 hold '00', or
                        // when any of the two-character slots at positions 3, 5 and 7 equals seBu,
                        // so one computer can match up to three sub-units.
                        SQL += @"
AND ( 
    MID(computer_bigo, 3, 2) = '00'
    OR MID(computer_bigo, 3, 2) = @seBu 
    OR MID(computer_bigo, 5, 2) = @seBu
    OR MID(computer_bigo, 7, 2) = @seBu
) ";
                        break;
                }
            }

            SQL += " ORDER BY computer_name ";

            // Appending "" turns a null Bu or seBu into an empty string for the query parameters.
            var ret = modCommon.DpQuery<string>(modCommon.myCon, SQL, new { Bu = Bu + "", seBu = seBu + "" }, "cs2002");

            // Results are added after whatever the caller's list already holds; existing entries
            // are not cleared.
            foreach (var item in ret)
            {
                ListCom.Add(item);
            }
        }

        /// <summary> 컴퓨터별 사용 부서를 구현하는 함수 </summary>
        public static string Addorder_ComputerList(string Bu, string Sebu)
        {
            string NewNameStr;
            List<string> Selist;
            // Only department 11 rewrites Sebu here; for 06 and every other department it passes
            // through unchanged.
            switch (Bu)
            {
                case "06": //약제과
                    break;
                case "11": //간호부 -> 세부는 병리명을 보내야 한다.
                    if (Strings.Trim(Sebu) == "")
                    {
                        // When department 11 has a blank sub-department, an empty string is
                        // returned at once and no computer query runs.
                        return "";
                    }
                    string SQL = "SELECT bsb_station FROM bsbase ";
                    SQL = SQL + "WHERE bsb_index = '2' ";
                    // Only the first three characters of Sebu are used as the ward key, and the
                    // station of the first row in ward order replaces Sebu.
                    SQL = SQL + "  AND bsb_ward = '" + SqlEsc(VB.Left(Sebu, 3)) + "' ";
                    SQL = SQL + "ORDER BY bsb_ward ASC ";

                    DataTable dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
                    if (dt.Rows.Count > 0)
                    {
                        Sebu = (dt.Rows[0]["bsb_station"] + "").Trim();
                    }
                    else
                    {
                        // If no ward matches, Sebu becomes empty, so it fails the length-2 test
                        // below and the result is empty.
                        Sebu = "";
                    }
                    dt.Dispose();
                    break;
            }

            //기타 부서인 경우는 그대로 체크된 리스트를 보낸다.
            Selist = new List<string>();

            // Departments 01 and 03 are listed whatever Sebu holds; any other department needs a
            // Sebu of exactly two characters, otherwise nothing is queried.
            if (Bu == "01" || Bu == "03" || Sebu.Length == 2)
            {
                ComputerListSeek(ref Selist, Bu, Sebu);
            }

            //리스트의 앞 부분에 Y 문자열을 추가해주는 로직
            for (int i = 0; i < Selist.Count; i++)
            {
                Selist[i] = "Y" + Selist[i];
            }

            // For example, computers PC1 and PC2 come out as "YPC1|YPC2".
            NewNameStr = VB.Join(Selist.ToArray(), "|");

            return NewNameStr;
        }



        /// <summary>
        /// Value holder filled from bohojalist rows, one field per selected column.
        /// </summary>
        public struct BohojaListStructure
        {
            /// <summary> 보호자 성명(없으면 "") </summary>
            public string Name;
            /// <summary> 보호자 연락처(없으면 "") </summary>
            public string Tel;
            /// <summary> 보호자 주소(없으면 "") </summary>
            public string Juso;
            /// <summary> 보호자 우편번호(없으면 "") </summary>
            public string Post;
            /// <summary> 보호자 관계(없으면 "") </summary>
            public string Kwange;
        }

        /// <summary> 전체 보호자 명단 얻기(None이면 null 리턴) </summary>
        /// <param name="Chart">등록번호</param>
        public static List<BohojaListStructure> GetBohojaList(string Chart)
        {
            string SQL = @"
        SELECT bo_name, bo_tel, bo_juso, bo_post, bo_kwange FROM bohojalist 
        WHERE bo_chart = @Chart
        ORDER BY bo_seq ";

            // Rows come back in bo_seq order and are converted into BohojaListStructure values.
            var list = modCommon.DpQuery<BohojaList>(modCommon.myCon, SQL, new { Chart = Chart }, "cs2002").MapEnumerable<BohojaList, BohojaListStructure>().ToList();

            // An empty result is returned as null, not as an empty list, so callers must check for
            // null.
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }

        /// <summary> 초진EMR, 차트대장 등에서 사용(아래 형식의 멀티라인 텍스트로 표현) </summary>
        /// <param name="Wj">환자정보</param>
        /// <param name="Jr">수진정보</param>
        /// <param name="date">진료일자</param>
        /// <param name="Juso">수진자주소</param>
        public static string GetChartInfoString(dynamic Wj, dynamic Jr, DateTime date, string Juso)
        {
            StringBuilder sb = new StringBuilder();

            // Only the first seven characters of the resident number are formatted as six digits,
            // a dash and one digit; six asterisks are appended for the rest.
            sb.AppendLine("◈ 주민번호: " + Strings.Format(VB.Val(Strings.Mid(Wj.Jumin, 1, 7)), "000000-0") + "******");
            sb.AppendLine("◈ 수진자명: " + Wj.Suname);
            sb.AppendLine("◈ 전화번호: " + Wj.Tel);
            sb.AppendLine("◈ 휴대전화: " + Wj.hpTel);
            sb.AppendLine("◈ 피보성명: " + Wj.Piboname);
            sb.AppendLine("◈ 사업기호: " + Wj.SaupKiho);
            sb.AppendLine("◈ 사업명칭: " + Wj.Saupmyung);
            string SagoYmd = Strings.Format(VB.Val(Wj.Sagoymd), "0000-00-00");
            // The accident-date line is written only for case types 07 and 08, and only when the
            // stored date, formatted as 0000-00-00, passes IsDate.
            if ((Jr.Yuhyung == "07" || Jr.Yuhyung == "08") && Information.IsDate(SagoYmd))
            {
                // The day count includes both ends, so an accident two days before the treatment
                // date shows (3).
                sb.AppendLine("◈ 사고일자: " + SagoYmd + $"({(date - Convert.ToDateTime(SagoYmd)).Days + 1})");

                if (Jr.Yuhyung == "07")
                {
                    // Case type 07 also looks up the closing date from the bh table for this
                    // chart.
                    string magamYmd = Strings.Format(VB.Val(JaboMagamYmd(Wj.Chart)), "0000-00-00");
                    if (magamYmd != "")
                    {
                        sb.AppendLine("◈ 자보마감일자: " + magamYmd);
                    }
                }
            }
            sb.AppendLine("◈ 종별: " + Wj.Jongbl);
            sb.AppendLine("◈ 주소: " + Juso);
            sb.AppendLine("◈ 증번호: " + Wj.Jungno);
            sb.AppendLine("◈ Xray: " + Wj.Xray);
            // The long-term-care code and name appear only when Weibgu trims to "1" and Jr8 is "Y"
            // in either case; the name is always read from the yj table, not hyj.
            if (Strings.Trim(Jr.Weibgu) == "1" && Strings.UCase(Jr.Jr8) == "Y")
            {
                sb.AppendLine("◈ 장기요양수가: " + Jr.Jr9);
                sb.AppendLine("◈ 장기요양명칭: " + yjKormyungSeek(Jr.Jr9, false));
            }
            // 보호자 리스트
            var bohojaList = GetBohojaList(Jr.Chart);

            // GetBohojaList returns null when there are no guardians, so the null check keeps the
            // loop from running on a null list.
            if (bohojaList != null && bohojaList.Count > 0)
            {
                sb.AppendLine("◈ 보호자 리스트");
                foreach (var item in bohojaList)
                {
                    // The relationship is wrapped in parentheses only when present; name A with
                    // relationship B and phone T prints " > A(B) / T".
                    string Kwange = item.Kwange == "" ? "" : $"({item.Kwange})";
                    sb.AppendLine($" > {item.Name}{Kwange} / {item.Tel}");
                }
            }

            return sb.ToString();
        }

        /// <summary> 자보마감(해당사항 있을 시) </summary>
        public static string JaboMagamYmd(string Chart)
        {
            string rtnVal = "";

            string SQL = $" SELECT bh_etc2 FROM bh WHERE bh_chart = '{SqlEsc(Chart)}' AND bh_yuhyung = '07' ";

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return rtnVal;
            }

            // The value comes from the first case-type 07 bh row for the chart and is trimmed;
            // with no row the result is an empty string.
            rtnVal = (dt.Rows[0]["bh_etc2"] + "").Trim();
            dt.Dispose();
            return rtnVal;
        }


        /// <summary> 장기요양수가코드에 해당하는 명칭을 가져옵니다. </summary>
        /// <param name="ysCode">장기요양수가코드 값</param>
        /// <param name="Hanbang">한방 테이블(hyj) 사용 여부</param>
        public static string yjKormyungSeek(string ysCode, bool Hanbang)
        {
            string rtnVal = "";
            // Hanbang picks hyj over yj, and the name goes into the SQL unescaped, so only these
            // two fixed values can reach it.
            string TableName = Hanbang == true ? "hyj" : "yj";

            string SQL = $@"
        SELECT jk_kormyung FROM {TableName}
        WHERE ys_code = '{SqlEsc(ysCode)}' ";

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return rtnVal;
            }


            // Only the first matching row is used, trimmed; with no match the result is an empty
            // string.
            rtnVal = (dt.Rows[0]["jk_kormyung"] + "").Trim();
            dt.Dispose();
            return rtnVal;
        }


        /// <summary> 상해구분 리스트 </summary>
        public static List<string> GetSanghaeList(string weibgu, string yuhyung)
        {
            List<string> list = new List<string>();

            // Each entry is the code, a space, and the text CsText gives for that code.
            Func<string, string> conv = (code) =>
            {
                return code + " " + CsText.GetSanghaeText(code);
            };

            // The list opens with a single-space entry, followed by the fixed letter codes in this
            // order.
            list.AddRange(
                new string[]
                {
                    " ",
                    conv("V"), conv("W"), conv("X"), conv("Y"),
                    conv("C"), conv("D"), conv("E"), conv("F"), conv("G"), conv("H"),
                    conv("I"), conv("J"), conv("K"), conv("L"), conv("M"), conv("N"), conv("O"),
                    conv("P"), conv("R"), conv("S"), conv("T")
                });

            if (yuhyung == "07")
            {
                // Case type 07 adds code U with fixed text; CsText is not consulted for it.
                list.Add("U 주된 사고로 진료 중 다른 사고에 대한 진료");
            }

            if (Strings.Trim(weibgu) == "2")
            {
                // A Weibgu of "2" after trimming adds codes 2 through 5; any other value adds only
                // 2 and 4.
                list.AddRange(new[] { conv("2"), conv("3"), conv("4"), conv("5") });
            }
            else
            {
                list.AddRange(new[] { conv("2"), conv("4") });
            }

            return list;
        }
    }
}
