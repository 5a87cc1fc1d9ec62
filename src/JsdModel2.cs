/*
 * Holds one fee-related visit record as plain strings, each exposed by a property that reads and
 * writes its backing field directly. Nothing is computed, checked or converted, so the formats and
 * code lists noted beside the fields are kept only by whoever fills the object, and unset fields
 * stay null.
 */
namespace lanviNix
{
    /// <summary>
    /// 진료 수가 정보
    /// </summary>
    public class JsdModel2
    {
        private string _Saup;

        private string _Ymd;             //진료일자 (YYYYMMDD)
        private string _Gubun;           //진료구분 (1:외래, 2:입원)
        /// <summary>
        /// Two codes share the receipt meaning, so a caller testing for receipt must accept both.
        /// </summary>
        private string _Chk ;            //신청구분(00 or 01:접수, 02:확정, 03: 수정, 04: 삭제)
        private string _Time;            //진료시간
        private string _Chart;           //차트번호
        private string _Yuhyung;         //수가 유형
        private string _Jongbl;          //종별
        private string _Jinchal;         //진찰과
        private string _Suname;          //성명
        private string _Jumin;           //주민등록번호
        private string _Sex;             //성별
        /// <summary>
        /// Age is kept as text, so any arithmetic or comparison needs the caller to parse it first.
        /// </summary>
        private string _Nai;             //나이
        private string _Etc1;             //차상위계층 Y/9: 일반미적용, D:차상위본인, O:차상위 선언의료기관, H:본인부담경감, F:본인부담금정률제 적용자 (2023-05-24)
        private string _Etc2;             //의료취약지
        private string _Etc3;             //공란   
        private string _Kwamok;

        #region Property
        public string Saup { get => _Saup; set => _Saup = value; }

        /// <summary>
        /// The setter stores any string unchanged, so a value with dashes or seven digits is kept
        /// as is.
        /// </summary>
        public string Ymd { get => _Ymd; set => _Ymd = value; }
        public string Gubun { get => _Gubun; set => _Gubun = value; }
        public string Chk { get => _Chk; set => _Chk = value; }
        public string Time { get => _Time; set => _Time = value; }
        public string Chart { get => _Chart; set => _Chart = value; }
        public string Yuhyung { get => _Yuhyung; set => _Yuhyung = value; }
        public string Jongbl { get => _Jongbl; set => _Jongbl = value; }
        public string Jinchal { get => _Jinchal; set => _Jinchal = value; }
        public string Suname { get => _Suname; set => _Suname = value; }
        public string Jumin { get => _Jumin; set => _Jumin = value; }
        public string Sex { get => _Sex; set => _Sex = value; }
        public string Nai { get => _Nai; set => _Nai = value; }
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Kwamok { get => _Kwamok; set => _Kwamok = value; }

        #endregion

    }
}
