/*
 * Expands placeholders of the form {name} or {name:format} inside sticker text into patient values
 * captured at construction. GetText collects each brace-delimited token with GetChangeList,
 * resolves it through ParseChangeValue and substitutes the result into the text. Names without a
 * format return stored fields or query doctor and surgery data, while names with a format render
 * dates or the bed code. Doctor lookups go through GetDocModel, which picks the visit source by
 * weibgu.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using ComBase; //항상 상위에

namespace lanviNix
{
    /// <summary>
    /// 커스텀 네임스티커 파싱
    /// </summary>
    public class CustomNamePrintParse
    {
        private readonly string chart;
        private readonly string suName;
        private readonly string yuhyung;
        private readonly string sex;
        private readonly int age;
        private readonly string birthDay;
        private readonly string ibYmd;
        private readonly string bsCode;

        private readonly string weibgu;
        /// <summary>
        /// When true, the chart placeholder is passed through Val and back to a string rather than
        /// returned as stored.
        /// </summary>
        private readonly bool _convertChartToInt;


        /// <summary>
        /// 커스텀 네임스티커 출력에서 파싱하기 위한 생성자
        /// </summary>
        /// <param name="chart">환자 차트 번호</param>
        /// <param name="suName">환자 이름</param>
        /// <param name="yuhyung">환자 유형</param>
        /// <param name="sex">환자 성별</param>
        /// <param name="age">환자 나이</param>
        /// <param name="birthDay">환자 생년월일</param>
        /// <param name="ibYmd">입원일자 (YYYYMMDD)</param>
        /// <param name="bsCode">병상코드</param>
        public CustomNamePrintParse(string chart = null, string suName = null, string yuhyung = null, string sex = null,
            int age = 0, string birthDay = null, string ibYmd = null, string bsCode = null, string weibgu = null,
            bool ConvertChartToInt = true)
        {
            this.chart = chart;
            this.suName = suName;
            this.yuhyung = yuhyung;
            this.sex = sex;
            this.age = age;
            this.birthDay = birthDay;
            this.ibYmd = ibYmd;
            this.bsCode = bsCode;
            this.weibgu = weibgu;
            _convertChartToInt = ConvertChartToInt;
        }

        public string GetText(string text)
        {
            List<string> changeList = GetChangeList(text);
            if (changeList.Count == 0) return text;
            
            foreach (var change in changeList)
            {
                string changeValue = ParseChangeValue(change);
                // A token that resolves to null is replaced by nothing, so unknown placeholders
                // vanish; a token repeated in the list finds nothing left on its second pass.
                text = text.Replace(change, changeValue);
            }

            return text;
        }

        private string ParseChangeValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;

            //양쪽의 { } 문자를 삭제한 앞 문자들만 가져옴
            value = Strings.Mid(value, 2, value.Length - 2);
            // Splitting into at most two parts turns "{생년월일:yyyy-MM-dd}" into name 생년월일 and format
            // yyyy-MM-dd, and any further colons stay in the format.
            string[] split = value.Split(":".ToCharArray(), 2);
            string text = split[0];

            switch (split.Length)
            {
                case 1:
                    switch (text)
                    {
                        case "차트번호":
                            return _convertChartToInt ? chart.Val().ToString() : chart;
                        case "유형":
                            return yuhyung;
                        case "수진자명":
                            return suName;
                        case "성":
                            return sex;
                        case "나이":
                            return age.ToString();
                        case "병실":
                            return bsCode.GetBsCodeStr();

                        case "주치의":
                            // 주치의 and 진료실명칭 share one doctor lookup and differ only in the column
                            // requested.
                            return GetDocModel("doctor_myung").myung;

                        case "진료실명칭":
                            return GetDocModel("doctor_name").name;


                        case "수술실-수술명":
                            // Backslashes and single quotes are doubled because the chart number
                            // is embedded directly in the SQL text.
                            string safeChart = chart?.Replace("\\", "\\\\").Replace("'", "''");
                            // Takes rows scheduled today or later with a non-empty surgery name,
                            // excluding op_dc '1', ordered latest date and time first.
                            string value2 = OperationData.GetModel("op_susulmyung",
                                $@"AND op_chart = '{safeChart}' AND op_y_symd >= DATE_FORMAT(now(), '%Y%m%d') AND op_susulmyung <> '' AND op_dc <> '1' ORDER BY op_y_symd DESC, op_y_stime DESC ").susulmyung;

                            // Carriage returns are dropped and line feeds become spaces so a
                            // multi-line surgery name prints on one line.
                            value2 = value2?.Replace("\r", "")
                                     .Replace("\n", " ");

                            return value2;
                    }

                    break;


                case 2:
                    string key = split[1];
                    switch (text)
                    {
                        case "생년월일":
                            // The format is applied as a .NET date format string to the date
                            // modCommon.getDate produces.
                            return modCommon.getDate(birthDay).ToString(key);

                        case "입원일자":
                            return modCommon.getDate(ibYmd).ToString(key);


                        case "병실":
                            if (string.IsNullOrWhiteSpace(bsCode)) return "";

                            // The first three characters form the ward and characters four to
                            // seven the room; if these give ward 5 and room 102, format 1 prints
                            // "5/0102", format 2 "5병동 102호" and format 3 "102호".
                            string ward = Strings.Left(bsCode, 3).Val().ToString();
                            double room = Strings.Mid(bsCode, 4, 4).Val();
                            switch (key)
                            {
                                case "1":
                                    return $"{ward}/{room:0000}";
                                case "2":
                                    return $"{ward}병동 {room}호";
                                case "3":
                                    return $"{room}호";
                                // Any other format falls back to the same text as the unformatted
                                // 병실 placeholder.
                                default:
                                    return bsCode.GetBsCodeStr();
                            }
                    }

                    break;
            }

            // A name not handled for its part count, such as 차트번호 with a format, resolves to null.
            return null;
        }

        private DoctorModel GetDocModel(string fromQuery)
        {
            var today = DateTime.Now.ToString("yyyyMMdd");
            string jinchal;
            // When weibgu is "2" the jinchal value comes from WjData for the chart; otherwise it
            // comes from clsWj's chart info for today's date.
            if (weibgu == "2")
            {
                jinchal = WjData.GetModel(chart, "wj_jinchal").jinchal;
            }
            else
            {
                jinchal = clsWj.GetChartInfoModel(chart, today).jinchal;
            }
            var sql = DoctorData.GetWhereSql_InDoctor(today, jinchal);

            return DoctorData.GetModel(fromQuery, sql);
        }


        private List<string> GetChangeList(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();
            List<string> list = new List<string>();

            bool checking = false;

            if (string.IsNullOrWhiteSpace(text)) return list;


            for (int i = 0; i <= text.Length - 1; i++)
            {
                var word = text[i];

                // A second opening brace before a closing one keeps the text already collected, so
                // "{a{b}" is captured whole; an opening brace that is never closed is dropped at
                // the end.
                if ("{" == word.ToString())
                {
                    checking = true;
                }

                if (checking)
                {
                    stringBuilder.Append(word);
                }

                if (checking && "}" == word.ToString())
                {
                    list.Add(stringBuilder.ToString());
                    stringBuilder.Clear();
                    checking = false;
                }
            }

            return list;
        }
    }
}
