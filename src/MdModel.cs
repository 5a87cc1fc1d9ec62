/*
 * Holds one record whose columns carry the md_ prefix as a struct, filled by a constructor that
 * reads a DataRow. The constructor uses two local helpers: one looks a column up by name and
 * yields null when the row's table lacks it, and the other turns DBNull into null. Text columns
 * come out trimmed and never null, numeric columns default to 0, and signature byte columns stay
 * null when absent. The six numbered chk, user and time slots are also copied into arrays indexed
 * 1 to 6, so callers can loop over them by slot number.
 */
using Dapper;
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;
using static lanviNix.MemberData;
using cspModels;

namespace lanviNix
{
    /// <summary>
    /// 의무기록 데이터 모델
    /// </summary>
    public struct MdModel
    {
        /// <summary>
        /// Read without a DBNull check; a missing column gives 0 because the lookup helper returns
        /// null and the VB conversion turns null into 0.
        /// </summary>
        public long auto;           //md_auto             -- 기본키
        public string saup;         //md_saup             -- 사업장기호
        /// <summary>
        /// Like every text field here, this is never null after construction: a missing or null
        /// column becomes an empty string.
        /// </summary>
        public string chart;        //md_chart
        public string ibymd;        //md_ibymd             -- 입원일자
        public string ymd;          //md_ymd             -- 기록일자
        public int dup;             //md_dup             -- 중복건수
        public string teymd;        //md_teymd             -- 퇴원일자
        public string yuhyung;      //md_yuhyung             -- 치료구분
        public string bscode;       //md_bscode             -- 건강보험공단코드
        public string jinchal;      //md_jinchal             -- 진찰료구분
        public string suname;       //md_suname             -- 서식명
        public string jumin;        //md_jumin             -- 등록번호
        public string nurse;        //md_nurse             -- 간호사
        public string weymd;        //md_weymd             -- 작성일자
        public string ilto;         //md_ilto
        public int haesu;           //md_haesu             -- 일련번호
        public string hcode;        //md_hcode             -- 주 진료과
        public string mcode;        //md_mcode             -- 의무기록코드
        public string yongbup;      //md_yongbup             -- 용법코드
        public string chamgo;       //md_chamgo             -- 참고사항
        public string yscode;       //md_yscode
        public string chk1;         //md_chk1             -- 서명-작성자명단
        public string user1;        //md_user1             -- 서명-작성자 로그인 ID
        public string time1;        //md_time1             -- 서명-작성일시
        public string chk2;         //md_chk2             -- 서명-간호사명단
        public string user2;        //md_user2             -- 서명-간호사 로그인 ID
        public string time2;        //md_time2             -- 서명-간호사서명일시
        public string chk3;         //md_chk3             -- 서명-의사명단
        public string user3;        //md_user3             -- 서명-의사 로그인 ID
        public string time3;        //md_time3             -- 서명-의사서명일시
        public string chk4;         //md_chk4             -- 서명-보호자명단
        public string user4;        //md_user4             -- 서명-보호자 로그인 ID
        public string time4;        //md_time4             -- 서명-보호자서명일시
        public string chk5;         //md_chk5             -- 서명-환자명단
        public string user5;        //md_user5             -- 서명-환자 로그인 ID
        public string time5;        //md_time5             -- 서명-환자명단서명일시치
        public string chk6;         //md_chk6             -- 서명-상담원명단치
        public string user6;        //md_user6             -- 서명-상담원 로그인 ID
        public string time6;        //md_time6             -- 서명-상담원서명일시치
        /// <summary>
        /// Built from chk1 to chk6 with a null at index 0, so chkArr[n] matches chkn; timeArr and
        /// userArr follow the same layout.
        /// </summary>
        public string[] chkArr;
        public string[] timeArr;
        public string[] userArr;

        public string username;     //md_username             -- 서명-작성자명칭치

        /// <summary>
        /// Set to 0 when the column is missing or null.
        /// </summary>
        public long jyauto;         //md_jyauto
        public string etc1;         //md_etc1             -- 예비1
        public string etc2;         //md_etc2             -- 예비2
        public string etc3;         //md_etc3             -- 예비3
        public string etc4;         //md_etc4             -- 예비4
        public string etc5;         //md_etc5             -- 예비5
        public string dc;           //md_dc             -- 전송여부

        /// <summary>
        /// Raw bytes from md_sign1 to md_sign6; unlike the text fields, these stay null when the
        /// column is missing or null.
        /// </summary>
        public byte[] sign1;        //md_sign1             -- 전자서명정보
        public byte[] sign2;        //md_sign2             -- 전자서명정보
        public byte[] sign3;        //md_sign3             -- 전자서명정보
        public byte[] sign4;        //md_sign4             -- 전자서명정보
        public byte[] sign5;        //md_sign5             -- 전자서명정보
        public byte[] sign6;        //md_sign6             -- 전자서명정보

        /// <summary>
        /// Trimmed text from md_cert1 to md_cert6, set to an empty string when the column is
        /// missing or null.
        /// </summary>
        public string cert1;
        public string cert2;
        public string cert3;
        public string cert4;
        public string cert5;
        public string cert6;

        
        /// <summary>
        /// Extra spare columns md_etc6 to md_etc10, read the same way as etc1 to etc5.
        /// </summary>
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;

        /// <summary>
        /// Columns absent from the row's table are tolerated, so a query that selects only some md_
        /// columns still yields a usable model, with defaults for the rest.
        /// </summary>
        public MdModel(DataRow dRc)
        {
            #region DBNull to null
            // Maps DBNull to null, so the VB number conversions below return 0 instead of failing,
            // and the byte array casts yield null.
            Func<object, object> od = data =>
            {
                return Information.IsDBNull(data) ? null : data;
            };
            #endregion

            #region item object
            // Looks a column up by name and returns null when the DataTable has no such column,
            // rather than letting the DataRow indexer throw.
            Func<object, object> item = colNm =>
            {
                return dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(colNm)] : null;
            };
            #endregion

            // Assigns every field its default first, which meets the struct rule that a
            // constructor must fully assign this before using it. Anything not set below stays 0
            // or null.
            this = new MdModel();
            auto = Conversions.ToLong(item("md_auto"));
            // Concatenating with an empty string turns null or DBNull into "", and Trim then
            // strips padding; for example "  A01 " becomes "A01", and a missing md_saup becomes
            // "".
            saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_saup"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chart"), "")));
            ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_ibymd"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_ymd"), "")));
            // od runs before the integer conversion, so a null or missing md_dup becomes 0 instead
            // of a conversion error; haesu below is read the same way.
            dup = Conversions.ToInteger(od(item("md_dup")));
            teymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_teymd"), "")));
            yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_yuhyung"), "")));
            bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_bscode"), "")));
            jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_jinchal"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_suname"), "")));
            jumin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_jumin"), "")));
            nurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_nurse"), "")));
            weymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_weymd"), "")));
            ilto = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_ilto"), "")));
            haesu = Conversions.ToInteger(od(item("md_haesu")));
            hcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_hcode"), "")));
            mcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_mcode"), "")));
            yongbup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_yongbup"), "")));
            chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chamgo"), "")));
            yscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_yscode"), "")));
            // Signature slots 1 to 6 are read as chk, user and time triples, each trimmed and
            // empty when absent; the arrays built after them rely on all six being set first.
            chk1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk1"), "")));
            user1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user1"), "")));
            time1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time1"), "")));
            chk2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk2"), "")));
            user2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user2"), "")));
            time2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time2"), "")));
            chk3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk3"), "")));
            user3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user3"), "")));
            time3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time3"), "")));
            chk4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk4"), "")));
            user4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user4"), "")));
            time4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time4"), "")));
            chk5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk5"), "")));
            user5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user5"), "")));
            time5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time5"), "")));
            chk6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_chk6"), "")));
            user6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_user6"), "")));
            time6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_time6"), "")));

            // Index 0 is left null so slot numbers match array indexes, e.g. timeArr[2] is time2.
            // The arrays hold the string references present at this point, so assigning chk1 or
            // the other fields later does not change them.
            chkArr = new[] { null, chk1, chk2, chk3, chk4, chk5, chk6 };
            timeArr = new[] { null, time1, time2, time3, time4, time5, time6 };
            userArr = new[] { null, user1, user2, user3, user4, user5, user6 };

            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_username"), "")));

            // Goes through od, so a null or missing md_jyauto yields 0.
            jyauto = Conversions.ToLong(od(item("md_jyauto")));

            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc5"), "")));
            dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_dc"), "")));

            // The cast expects a binary column value; null or missing values stay null because od
            // runs first.
            sign1 = (byte[])od(item("md_sign1"));
            sign2 = (byte[])od(item("md_sign2"));
            sign3 = (byte[])od(item("md_sign3"));
            sign4 = (byte[])od(item("md_sign4"));
            sign5 = (byte[])od(item("md_sign5"));
            sign6 = (byte[])od(item("md_sign6"));

            cert1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert1"), "")));
            cert2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert2"), "")));
            cert3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert3"), "")));
            cert4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert4"), "")));
            cert5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert5"), "")));
            cert6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_cert6"), "")));
            
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc6"), "")));
            etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc7"), "")));
            etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc8"), "")));
            etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc9"), "")));
            etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item("md_etc10"), "")));
        }
    }
}
