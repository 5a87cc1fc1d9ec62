using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

/// <summary>
///   BAS Module For FORM : ALL 진료실
/// </summary>
/// <modInfo>
///   Module : lanviNix
///   File Name : modCommon.cs
///   Write Date : 2003-05-18
///   Version : 1.0.0
/// </modInfo>
namespace lanviNix
{
    public static partial class modCommon
    {
        #region Method

        /*
        / 명    칭 : wjBirthSeek()
        / 기    능 : 차트번호로 생년월일을 조회하여 반환
        / 형    식 : wjBirthSeek(Chart, Sex, Suname)
        / 매개변수 : Chart(차트번호), Sex(성별), Suname(이름)] 
        / 작 성 일 : 2016-10-24
        */
        public static string wjBirthSeek(string Chart, [Optional, DefaultParameterValue("")] ref string Sex, [Optional, DefaultParameterValue("")] ref string Suname)
        {
            string result;          // 반환값

            string sql = " SELECT wj_birthday, wj_sex, wj_suname FROM wj ";
            sql += " WHERE wj_chart = '" + SqlEscape(Chart) + "' ";
            DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
            // A missing chart clears the Sex and Suname outputs as well, so stale caller values
            // are never returned.
            if (dt.Rows.Count == 0)
            {
                Sex = "";
                Suname = "";
                result = "";
            }
            else
            {
                var row = dt.Select();
                Sex = Strings.Trim(row[0]["wj_sex"] + "");
                Suname = Strings.Trim(row[0]["wj_suname"] + "");
                result = Strings.Trim(row[0]["wj_birthday"] + "");
            }
            return result;
        }

        /*
        / 명    칭 : wjDataForDictionary()
        / 기    능 : 차트번호로 환자기본정보 data를 조회하여 Dictionary<string, string>에 셋팅
        / 형    식 : wjDataForDictionary(Chart)
        / 매개변수 : Chart(차트번호)
        / 작 성 일 : 2020-08-29
        / 수 정 일 : 2022-12-05
        / 수정내용 : 반환타입을 Dictionary<string, string>으로 변경
        */
        public static System.Collections.Generic.Dictionary<string, string> wjDataForDictionary(string Chart)
        {
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            string sql;
            DataTable dt;
            System.Collections.Generic.List<string> sWj = new System.Collections.Generic.List<string>();        // string 타입 sWj 객체 생성
            string Jumin; string age = "";
            string ymd = DateTime.Now.ToString("yyyyMMdd");           // 년월일 셋팅

            // Decryptsql builds the SQL that exposes wj_jumin under the alias wjjumin, which is
            // the column read below.
            sql = string.Format(@" SELECT wj_chart, wj_suname, wj_jumin, wj_jinchal, wj_birthday, wj_sex, {0}, wj_enctype FROM wj
             WHERE wj_chart = '{1}' ", Decryptsql("wj_jumin", "wjjumin"), SqlEscape(Chart));
            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count != 0)
            {
                sWj.Add(Strings.Trim(dt.Rows[0]["wj_chart"] + ""));
                sWj.Add(Strings.Trim(dt.Rows[0]["wj_suname"] + ""));
                // The stored value is decrypted again with the row's wj_enctype, so each row can
                // use its own encryption type.
                Jumin = DecryptValue(Strings.Trim(dt.Rows[0]["wjjumin"] + ""), Strings.Trim(dt.Rows[0]["wj_enctype"] + ""));
                sWj.Add(Jumin);
                sWj.Add(Strings.Trim(dt.Rows[0]["wj_jinchal"] + ""));
                sWj.Add(Strings.Trim(dt.Rows[0]["wj_birthday"] + ""));
                // Age is computed against today's date and only when a birthday exists; otherwise
                // it stays "".
                if (Strings.Trim(dt.Rows[0]["wj_birthday"] + "") != "")
                {
                    age = AgeCalculate2(ymd, Conversions.ToString(dt.Rows[0]["wj_birthday"])) + "";
                }
                sWj.Add(age);
                sWj.Add(Strings.Trim(dt.Rows[0]["wj_sex"] + ""));
            }
            else
            {
                // Seven empty entries keep the index positions below valid, so a missing chart
                // yields a dictionary with every key present and all values "".
                for (int i = 0; i < 7; i++)
                {
                    sWj.Add("");
                }
            }
            // The order of adds above fixes these indexes: the Age entry depends on age being
            // added before sex.
            result.Add("Chart", sWj[0]);
            result.Add("Suname", sWj[1]);
            result.Add("Jumin", sWj[2]);
            result.Add("Jinchal", sWj[3]);
            result.Add("Birthday", sWj[4]);
            result.Add("Age", sWj[5]);
            result.Add("Sex", sWj[6]);

            return result;
        }

        /*
        / 명    칭 : JinchalMyung()
        / 기    능 : 의사코드에 대한 성명 조회
        / 형    식 : JinchalMyung(tCon, Jinchal, JinMyung, Ymd)
        / 매개변수 : tCon(MySql.Data.MySqlClient.MySqlConnection), Jinchal(의사코드), JinMyung(의사성명), Ymd(처방일자)
        / 작 성 일 : 2003-05-18
        / 수 정 일 : 2019-08-19
        / 수정내용 : 적용 일자 조건을 추가
        */
        public static void JinchalMyung(MySql.Data.MySqlClient.MySqlConnection tCon, string Jinchal, ref string JinMyung, ref string Ymd)
        {
            string sql = "";
            DataTable dt;

            // -- 의사 코드에 대한 의사 성명 반환
            if (!string.IsNullOrEmpty(Jinchal))
            {
                sql = " SELECT doctor_myung FROM doctor ";
                sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
                // A row is valid on Ymd when it started on or before Ymd and either has no end
                // date or its end date (jungji) is on or after Ymd. Dates are compared as text,
                // which only orders correctly when both are YYYYMMDD.
                sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
                sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' ))";
                // Newest start date first, so when several registrations of the same code overlap
                // Ymd, the most recent one wins.
                sql += " ORDER BY doctor_ymd DESC ";
                dt = My_SELECT(tCon, sql, WSREC.DBDir);
                if (dt.Rows.Count > 0)
                {
                    // JinMyung is left unchanged when Jinchal is empty or no row matches, so the
                    // caller's incoming value acts as the default.
                    JinMyung = Strings.Trim(dt.Rows[0]["doctor_myung"] + "");
                }
            }
        }

        /*
        / 명    칭 : KwamokSeek()
        / 기    능 : 진찰실코드에 대한 내역 조회
        / 형    식 : KwamokSeek(tCon, Jinchal, Ymd)
        / 매개변수 : tCon(MySql.Data.MySqlClient.MySqlConnection), Jinchal(진찰실코드), Ymd(YYYYMMDD)
        / 작 성 일 : 2003-05-18
        / 수 정 일 : 2020-05-06
        / 수정내용 : PSWRITE에서 매개변수 Ymd(청구월말일)로 호출되는 경우도 있음,
        */
        public static string KwamokSeek(MySql.Data.MySqlClient.MySqlConnection tCon, string Jinchal, string Ymd)
        {
            string JinMyung = "";

            // 오버로드 호출
            return KwamokSeek(myCon, Jinchal, Ymd, ref JinMyung, "");
        }

        /*
        / 명    칭 : KwamokSeek()
        / 기    능 : 진찰실코드에 대한 내역 조회
        / 형    식 : KwamokSeek(tCon, Jinchal, Ymd, JinMyung, Eymd) - 기존
        / 형    식 : KwamokSeek(tCon, Jinchal, Ymd, JinMyung) - 오버로드
        / 매개변수 : tCon(MySql.Data.MySqlClient.MySqlConnection), Jinchal(진찰실코드), Ymd(YYYYMMDD), JinMyung(진찰실 명), Eymd(청구월말일)
        / 작 성 일 : 2003-05-18
        / 수 정 일 : 2020-05-06
        / 수정내용 : 오버로드 메소드 신규 생성
        */
        public static string KwamokSeek(MySql.Data.MySqlClient.MySqlConnection tCon, string Jinchal, string Ymd, ref string JinMyung)
        {
            string Kwamok;

            Kwamok = KwamokSeek(myCon, Jinchal, Ymd, ref JinMyung, "");
            return Kwamok;
        }

        /*
        / 명    칭 : KwamokSeek()
        / 기    능 : 진찰실코드에 대한 내역 조회
        / 형    식 : KwamokSeek(tCon, Jinchal, Ymd, JinMyung, Eymd)
        / 매개변수 : tCon(MySql.Data.MySqlClient.MySqlConnection), Jinchal(진찰실코드), Ymd(YYYYMMDD), JinMyung(진찰실 명), Eymd(청구월말일)
        / 작 성 일 : 2003-05-18
        / 수정내용 : OWSEEK 모듈 추가(20241017)
        */
        public static string KwamokSeek(MySql.Data.MySqlClient.MySqlConnection tCon, string jinchal, string ymd, ref string jinMyung, string eymd)
        {
            string cols = "doctor_myung, doctor_kwamok";
            string sql = @" SELECT {0} FROM doctor 
                 WHERE doctor_code = @jinchal ";
            sql = string.Format(sql, cols);

            // With eymd given, a registration qualifies if it started by eymd and had not ended
            // before ymd, i.e. it overlaps the range ymd..eymd rather than covering one day.
            // Example: ymd 20240501, eymd 20240531 also matches a doctor who started 20240515.
            if (Strings.Trim(eymd) != "")
            {
                // Ymd, Eymd 둘다 공백 아님
                sql += @"  AND doctor_ymd <= @eymd 
                 AND ( doctor_jungji = '' OR ( doctor_jungji <> '' AND doctor_jungji >= @ymd ))
                 ORDER BY doctor_ymd DESC ";
            }
            else
            {
                // ymd만 공백 아님 : PSWRITE에서 매개변수 Ymd(청구월말일)로 호출되는 경우도 있음
                sql += @"  AND (( doctor_jungji = '' AND doctor_ymd <= @ymd ) 
                 OR ( doctor_jungji <> '' AND doctor_ymd <= @ymd AND doctor_jungji >= @ymd ))
                 ORDER BY doctor_ymd DESC ";
            }

            // Parameters are bound by Dapper from the anonymous object; eymd is passed even when
            // the SQL does not reference it.
            var doctor = DpQueryFirst<cspModels.Cs2002.Doctor>(myCon, sql, new { jinchal, ymd, eymd }, "cs2002");
            // No matching row yields empty strings for both the name and the returned kwamok.
            jinMyung = doctor?.Myung ?? "";
            return doctor?.Kwamok ?? "";
        }

        /*
        / 명    칭 : KwamokNameSeek()
        / 기    능 : 과목코드에 대한 과목명을 조회하여 반환
        / 형    식 : KwamokNameSeek(tCon, Kwamok)
        / 매개변수 : tCon(MySql.Data.MySqlClient.MySqlConnection), Kwamok(과목코드)
        / 작 성 일 : 2003-05-18
        */
        public static string KwamokNameSeek(MySql.Data.MySqlClient.MySqlConnection tCon, ref string Kwamok)
        {
            string KwamokName;                       // 반환 값
            string sql = "";

            sql = " SELECT kt_myung FROM kt ";
            // Rows whose kt_code starts with "16" hold department names; characters 3 and 4 of the
            // code are matched against Kwamok, so Kwamok must be exactly two characters to match.
            sql += " WHERE LEFT(kt_code,2) = '16' ";
            sql += " AND MID(kt_code, 3, 2) = @Kwamok ";
            
            // Returns null rather than "" when no row matches, unlike the other lookups here.
            KwamokName = DpQueryFirst<string>(myCon, sql, new { Kwamok }, "cs2002");

            return KwamokName;
        }

        /*
        / 명    칭 : doctorNameSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_name 조회 
        / 형    식 : doctorNameSeek(Jinchal, Ymd)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorNameSeek(string Jinchal, string Ymd)
        {
            string Kwamok = "";
            string doctorMeonheo = "";
            string doctorKind = "";
            
            return doctorNameSeek(Jinchal, Ymd, ref Kwamok, ref doctorMeonheo, ref doctorKind);
        }

        /*
        / 명    칭 : doctorNameSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_name, doctor_kwamok 조회 
        / 형    식 : doctorNameSeek(Jinchal, Ymd, Kwamok)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kwamok(ref로 참조)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorNameSeek(string Jinchal, string Ymd, ref string Kwamok)
        {
            string doctorMeonheo = "";
            string doctorKind = "";

            return doctorNameSeek(Jinchal, Ymd, ref Kwamok, ref doctorMeonheo, ref doctorKind);
        }

        /*
        / 명    칭 : doctorNameSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_name, doctor_kwamok, doctor_meonheo 조회 
        / 형    식 : doctorNameSeek(Jinchal, Ymd, Kwamok, meonheo)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kwamok(ref로 참조), doctorMeonheo(ref로 참조)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorNameSeek(string Jinchal, string Ymd, ref string Kwamok, ref string doctorMeonheo)
        {
            string doctorKind = "";

            return doctorNameSeek(Jinchal, Ymd, ref Kwamok, ref doctorMeonheo, ref doctorKind);
        }

        /*
        / 명    칭 : doctorNameSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_name, doctor_kwamok, doctoer_kind, doctor_meonheo 조회 
        / 형    식 : doctorNameSeek(Jinchal, Ymd, Kwamok, meonheo, docKind)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kwamok(ref로 참조), doctorMeonheo(ref로 참조), doctorKind(ref로 참조)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorNameSeek(string Jinchal, string Ymd, ref string Kwamok, ref string doctorMeonheo, ref string docKind)
        {
            string result;          // 반환값

            string sql = " SELECT doctor_name, doctor_kwamok, doctor_meonheo, doctor_kind FROM doctor ";
            // Jinchal and Ymd are escaped before being placed inside quotes; null becomes an empty
            // string.
            sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
            sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' ))";
            sql += " ORDER BY doctor_ymd DESC ";
            DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                Kwamok = "";
                doctorMeonheo = "";
                docKind = "";
                result = "";
            }
            else
            {
                var row = dt.Select();
                Kwamok = Strings.Trim(row[0]["doctor_kwamok"] + "");
                doctorMeonheo = Strings.Trim(row[0]["doctor_meonheo"] + "");
                docKind = Strings.Trim(row[0]["doctor_kind"] + "");
                // Column lookup in DataRow is case-insensitive, so "doctor_Name" reads
                // doctor_name.
                result = Strings.Trim(row[0]["doctor_Name"] + "");
            }
            dt = null;
            return result;
        }

        /*
        / 명    칭 : doctorMeonheoSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_meonheo 조회 
        / 형    식 : doctorMeonheoSeek(Jinchal, Ymd, Meonheo) - ref(Meonheo)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), doctorMeonheo(ref로 참조)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorMeonheoSeek(string Jinchal, string Ymd, ref string Meonheo)
        {
            string result;          // 반환값

            string sql = " SELECT doctor_name, doctor_kwamok, doctor_meonheo FROM doctor ";
            sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
            sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' ))";
            sql += " ORDER BY doctor_ymd DESC ";
            DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                Meonheo = "";
                result = "";
            }
            else
            {
                var row = dt.Select();
                Meonheo = Strings.Trim(row[0]["doctor_meonheo"] + "");
                result = Strings.Trim(row[0]["doctor_Name"] + "");
            }
            dt = null;
            return result;
        }

        /*
        / 명    칭 : doctorKwamokSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_kwamok 조회 
        / 형    식 : doctorKwamokSeek(Jinchal, Ymd)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorKwamokSeek(string Jinchal, string Ymd)
        {
            string Meonheo = "";
            return doctorKwamokSeek(Jinchal, Ymd, ref Meonheo);
        }
        /*
        / 명    칭 : doctorKwamokSeek()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_kwamok 조회 
        / 형    식 : doctorKwamokSeek(Jinchal, Ymd, Meonheo) - ref(Meonheo)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), doctorMeonheo(ref로 참조)
        / 작 성 일 : 2016-10-24
        */
        public static string doctorKwamokSeek(string Jinchal, string Ymd, ref string Meonheo)
        {
            string result;          // 반환값

            string sql = " SELECT doctor_kwamok, doctor_meonheo FROM doctor ";
            sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
            sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' ))";
            sql += " ORDER BY doctor_ymd DESC ";
            DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                Meonheo = "";
                result = "";
            }
            else
            {
                var row = dt.Select();
                Meonheo = Strings.Trim(row[0]["doctor_meonheo"] + "");
                result = Strings.Trim(row[0]["doctor_kwamok"] + "");
            }
            dt = null;
            return result;
        }

        /// <summary>
        /// 의사코드에 대한 전자서명 이미지
        /// </summary>
        /// <param name="Jinchal"></param>
        /// <param name="Ymd"></param>
        /// <returns></returns>
        public static System.Drawing.Image doctorSignImageSeek(string Jinchal, string Ymd)
        {
            // Same validity window as the other doctor queries; only the newest matching signature
            // is read.
            string sql = @" SELECT doctor_sign FROM doctor
             WHERE doctor_code = @Jinchal
              AND (( doctor_jungji = '' AND doctor_ymd <= @Ymd ) 
             OR ( doctor_jungji <> '' AND doctor_ymd <= @Ymd AND doctor_jungji >= @Ymd ))
             ORDER BY doctor_ymd DESC ";
            // imgRaw is null when no row matches or the column is empty; the result then depends
            // on how ImgLoad handles null.
            var imgRaw = DpQueryFirst<byte[]>(myCon, sql, new { Jinchal, Ymd }, WSREC.DBDir);
            return ImgLoad(imgRaw);
        }

        /*
        / 명    칭 : jinchalMyungSeek()
        / 기    능 : 의사코드에 대한 진찰실 명을 반환하고 과목을 ref로 반환 
        / 형    식 : jinchalMyungSeek(Jinchal, Ymd, Kwamok)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kwamok(ref로 참조)
        */
        public static string jinchalMyungSeek(string Jinchal, string Ymd, [Optional, DefaultParameterValue("")] ref string Kwamok)
        {
            string Kind = "";
            string License = "";

            return jinchalMyungSeek(Jinchal, Ymd, ref Kwamok, ref Kind, ref License);
        }

        /*
        / 명    칭 : jinchalMyungSeek()
        / 기    능 : 의사코드에 대한 진찰실 명과 진찰실 형태를 ref로 반환 
        / 형    식 : jinchalMyungSeek(Jinchal, Ymd, Kwamok, Kind, License)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kwamok, Kind(형태), License(허가번호)
        / 작 성 일 : 2016-10-24
        */
        public static string jinchalMyungSeek(string Jinchal, string Ymd, ref string Kwamok, [Optional, DefaultParameterValue("")] ref string Kind, [Optional, DefaultParameterValue("")] ref string License)
        {
            DataTable dt;
            string sql;
            string jinchalMyung = "";

            sql = " SELECT doctor_myung, doctor_kwamok, doctor_kind, doctor_meonheo FROM doctor ";
            sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
            sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' ))";
            sql += " ORDER BY doctor_ymd DESC ";
            dt = My_SELECT(myCon, sql, WSREC.DBDir);
            // When no row matches, License keeps the caller's value; only Kwamok and Kind are
            // cleared.
            if (dt.Rows.Count == 0)
            {
                Kwamok = "";
                Kind = "";
            }
            else
            {
                Kwamok = Strings.Trim(dt.Rows[0]["doctor_kwamok"] + "");
                Kind = Strings.Trim(dt.Rows[0]["doctor_kind"] + "");
                jinchalMyung = Strings.Trim(dt.Rows[0]["doctor_myung"] + "");
                License = Strings.Trim(dt.Rows[0]["doctor_meonheo"] + "");
            }
            // dt is disposed here but not in the sibling lookups; none of them return it.
            dt.Dispose();
            dt = null;
            return jinchalMyung;
        }

        /*
        / 명    칭 : jinchalMyungSeek2()
        / 기    능 : doctor table에서 의사코드로 조건식에 해당하는 doctor_myung, doctor_name, doctor_jong, doctor_meonheo 조회 
        / 형    식 : jinchalMyungSeek2(Jinchal, Ymd, DoctorName, doctorJongbl, doctorLicense, ref doctorKwamok)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), DoctorName, doctorJongbl, doctorLicense, doctorKwamok
        / 작 성 일 : 2016-10-24
        */
        public static string jinchalMyungSeek2(string Jinchal, string Ymd, [Optional, DefaultParameterValue("")] ref string DoctorName, [Optional, DefaultParameterValue("")] ref string doctorJongbl, [Optional, DefaultParameterValue("")] ref string doctorLicense, [Optional, DefaultParameterValue("")] ref string doctorKwamok)
        {
            DataTable dt;
            string sql;
            string result;      // 의사명, Jinchal에 따라 결과가 없으면 빈 스트링 반환

            sql = " SELECT doctor_myung, doctor_name, doctor_jong, doctor_meonheo, doctor_kwamok FROM doctor ";
            sql += " WHERE doctor_code = '" + SqlEscape(Jinchal) + "' ";
            sql += " AND (( doctor_jungji = '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' ) ";
            sql += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + SqlEscape(Ymd) + "' AND doctor_jungji >= '" + SqlEscape(Ymd) + "' )) ";
            sql += " ORDER BY doctor_ymd DESC ";
            dt = My_SELECT(myCon, sql, WSREC.DBDir);
            // All ref outputs are cleared on no match, so each one is either from the same row or
            // empty.
            if (dt.Rows.Count == 0)
            {
                result = "";
                DoctorName = "";
                doctorJongbl = "";
                doctorLicense = "";
                doctorKwamok = "";
            }
            else
            {
                result = Strings.Trim(dt.Rows[0]["doctor_myung"] + "");
                DoctorName = Strings.Trim(dt.Rows[0]["doctor_name"] + "");
                doctorJongbl = Strings.Trim(dt.Rows[0]["doctor_jong"] + "");
                doctorLicense = Strings.Trim(dt.Rows[0]["doctor_meonheo"] + "");
                doctorKwamok = Strings.Trim(dt.Rows[0]["doctor_kwamok"] + "");
            }
            dt = null;
            return result;
        }

        /*
        / 명    칭 : JinchalCheck()
        / 기    능 : 의사 등록 사항 체크 
        / 형    식 : JinchalCheck(Jinchal, Ymd)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD)
        / 작 성 일 : 2016-10-24
        / 수 정 일 : 2021-02-15
        */
        public static string JinchalCheck(string Jinchal, string Ymd)
        {
            string okErr;

            string sql = @" 
SELECT doctor_ymd, doctor_jungji, doctor_myung, doctor_saup, doctor_jinryogye, doctor_kwamok FROM doctor 
WHERE doctor_code = @Jinchal 
AND (( doctor_jungji = '' AND doctor_ymd <= @Ymd ) 
OR ( doctor_jungji <> '' AND doctor_ymd <= @Ymd AND doctor_jungji >= @Ymd )) 
ORDER BY doctor_ymd DESC ";
            
            var doctor = DpQueryFirst<cspModels.Cs2002.Doctor>(myCon, sql, new { Jinchal, Ymd }, "cs2002");

            if (doctor == null)
            {
                okErr = "N 기초자료 => 의사등록에서 진찰실을 등록하세요.!!!";
            }
            else if ((Operators.CompareString(doctor.Jungji, "", false) != 0 & Operators.CompareString(doctor.Jungji, Strings.Trim(Ymd), false) < 0))
            {
                // Result starting with "NR" marks a suspended room; plain "N " marks a missing
                // registration item. Callers can test the first character for Y/N and the second
                // for the reason.
                okErr = "NR" + sFormat(doctor.Jungji, "0000년 00월 00일") + "부터 사용중지된 진찰실입니다.!!!";
            }
            else if (Strings.Trim(doctor.Saup) == "")
            {
                okErr = "N 기초자료 => 의사등록에서 사업자코드를 등록하세요.!!!";
            }
            else if (Strings.Trim(doctor.Jinryogye) == "")
            {
                okErr = "N 기초자료 => 의사등록에서 진료계를 등록하세요.!!!";
            }
            else if (Strings.Trim(doctor.Kwamok) == "")
            {
                okErr = "N 처방전 내용 등록에서 과목을 등록하세요.!!!";
            }
            else
            {
                // Success string is "Y" followed by saup, kwamok, jinryogye and myung concatenated
                // without padding, so field boundaries depend on their stored lengths.
                okErr = "Y" + doctor.Saup + doctor.Kwamok + doctor.Jinryogye + doctor.Myung;
            }

            return okErr;
        }

        /*
        / 명    칭 : JinchalCheck2()
        / 기    능 : 의사 등록 사항 체크 
        / 형    식 : JinchalCheck2(Jinchal, Ymd, Kind, Meonheo)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), Kind, Meonheo
        / 작 성 일 : 2016-10-24
        / 수 정 일 : 2021-02-15
        / 수정내용 : 과목이 미등록 되어있는 경우 반환값이 잘못되는 현상 발생해 Kind, Meonheo 조회 및 반환처리
        */
        public static string JinchalCheck2(string Jinchal, string Ymd, [Optional, DefaultParameterValue("")] ref string Kind, [Optional, DefaultParameterValue("")] ref string Meonheo, string docName = "", string Kwamok1 = "")
        {
            string okErr;

            string sql = @"
SELECT 
  doctor_ymd, doctor_jungji, doctor_myung, doctor_name, doctor_saup, doctor_jinryogye, 
  doctor_kwamok, doctor_meonheo, doctor_kind 
FROM doctor 
WHERE doctor_code = @Jinchal 
AND (( doctor_jungji = '' AND doctor_ymd <= @Ymd ) 
OR ( doctor_jungji <> '' AND doctor_ymd <= @Ymd AND doctor_jungji >= @Ymd )) 
ORDER BY doctor_ymd DESC ";

            var doctor = DpQueryFirst<cspModels.Cs2002.Doctor>(myCon, sql, new { Jinchal, Ymd }, "cs2002");

            if (doctor == null)
            {
                okErr = "N 기초자료 => 의사등록에서 진찰실을 등록하세요.!!!";
            }
            else if ((Strings.Trim(doctor.Jungji) != "" & string.Compare(Strings.Trim(doctor.Jungji), Strings.Trim(Ymd)) < 0))
            {
                okErr = "NR" + sFormat(doctor.Jungji, "0000년 00월 00일") + "부터 사용중지된 진찰실입니다.!!!";
            }
            else
            {
                // Kind and Meonheo are filled before the field checks, so they reach the caller
                // even when saup, jinryogye or kwamok is missing.
                Meonheo = doctor.Meonheo;
                Kind = doctor.Kind;
                // Kwamok1 is a by-value parameter; this assignment is not visible to the caller.
                Kwamok1 = doctor.Kwamok;
                if (Strings.Trim(doctor.Saup) == "")
                {
                    okErr = "N 기초자료 => 의사등록에서 사업자코드를 등록하세요.!!!";
                }
                else if (Strings.Trim(doctor.Jinryogye) == "")
                {
                    okErr = "N 기초자료 => 의사등록에서 진료계를 등록하세요.!!!";
                }
                else if (Strings.Trim(doctor.Kwamok) == "")
                {
                    okErr = "N 처방전 내용 등록에서 과목을 등록하세요.!!!";
                }
                else
                {
                    // Unlike JinchalCheck, each code is right-aligned to a fixed width (saup 2,
                    // kwamok 2, jinryogye 1), so callers can cut the result by position: "Y" + 2 +
                    // 2 + 1 chars, then the name from index 6. RSet also truncates longer values
                    // to that width, e.g. kwamok "123" becomes "12".
                    okErr = "Y" + Strings.RSet(doctor.Saup, 2) + Strings.RSet(doctor.Kwamok, 2) + Strings.RSet(doctor.Jinryogye, 1) + doctor.Myung;
                }
            }

            return okErr;
        }

        /*
        / 명    칭 : JinchalCheck3()
        / 기    능 : 의사 등록 사항 체크 : 한방 체크에서 사용됨
        / 형    식 : JinchalCheck3(Jinchal, Ymd, saup, kwamok, hanbang)
        / 매개변수 : Jinchal(의사코드), Ymd(YYYYMMDD), saup, kwamok, hanbang(한방 여부)
        / 작 성 일 : 2016-10-24
        */
        public static bool JinchalCheck3(string Jinchal, string Ymd, ref string saup, [Optional, DefaultParameterValue("")] ref string kwamok, [Optional, DefaultParameterValue("0")] ref string hanbang)
        {
            bool result;

            // Same validity-window query as the other doctor lookups, but only saup and kwamok are
            // read; hanbang is derived from kwamok alone.
            string sql = "SELECT doctor_saup, doctor_kwamok FROM doctor\r\n                WHERE doctor_code = @Jinchal \r\n" +
                         "                AND (( doctor_jungji = '' AND doctor_ymd <= @Ymd ) \r\n" +
                         "                OR ( doctor_jungji <> '' AND doctor_ymd <= @Ymd AND doctor_jungji >= @Ymd )) \r\n" +
                         "                ORDER BY doctor_ymd DESC ";
            
            var doctor = DpQueryFirst<cspModels.Cs2002.Doctor>(myCon, sql, new { Jinchal, Ymd }, "cs2002");

            saup = doctor?.Saup ?? "";
            kwamok = doctor?.Kwamok ?? "";
            hanbang = 0.ToString();
            // Ordinal string compare on the trimmed code: "80" through "99" set hanbang to "1",
            // and so does any longer or non-numeric code that sorts at or after "80" (e.g. "9" >
            // "80"). An empty kwamok sorts before "80" and leaves hanbang at "0".
            if (string.Compare(Strings.Trim(kwamok), "80") >= 0)
            {
                hanbang = 1.ToString();
            }

            // True only when a row matched; saup and kwamok are empty strings otherwise, so
            // callers must check the return value rather than the ref outputs.
            result = doctor != null;
            return result;
        }

        /*
        / 명    칭 : SqlEscape()
        / 기    능 : SQL 문자열 리터럴에 넣을 값을 이스케이프하여 반환
        / 매개변수 : value(값)
        */
        private static string SqlEscape(string value)
        {
            // Null input is treated as an empty string before escaping.
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
        }
        #endregion
    }
}
