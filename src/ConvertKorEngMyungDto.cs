/*
 * Carries a disease code, date, name and Hanbang flag into SkData.ConvertKorEngMyung. The code and
 * name are normalized as they are set, so the lookup needs no cleanup of its own.
 */
namespace lanviNix
{
    /// <summary>
    /// 한영병기 전송객체
    /// </summary>
    public class ConvertKorEngMyungDto
    {
        private string _code;
        private string _myung;
        private string _Ymd;
        private bool _Hanbang;

        /// <summary>
        /// 상병코드
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                // Removes every dot and uppercases, so "a01.0" is stored as "A010". A null value
                // stays null through the null-conditional calls.
                _code = value?.Replace(".", "")?.ToUpper();
            }
        }

        /// <summary>
        /// 일자
        /// </summary>
        public string Ymd
        {
            get
            {
                return _Ymd;
            }
            set
            {
                _Ymd = value;
            }
        }

        /// <summary>
        /// 상병명
        /// </summary>
        public string Myung
        {
            get
            {
                return _myung;
            }
            set
            {
                // Only surrounding whitespace is removed. Case is kept, and the lookup compares
                // names ignoring case.
                _myung = value?.Trim();
            }
        }

        /// <summary>
        /// 한방 여부
        /// </summary>
        public bool Hanbang
        {
            get
            {
                return _Hanbang;
            }
            set
            {
                _Hanbang = value;
            }
        }
    }
}
