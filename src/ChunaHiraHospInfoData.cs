/*
 * Holds four values as plain get/set properties over private fields: Ymd, DelYn and YCode as
 * strings and TotalCount as an int, with no validation, defaults or database access of its own.
 */
namespace lanviNix
{
    /// <summary>
    /// ChunaHiraHospInfoData 테이블 모델
    /// </summary>
    public class ChunaHiraHospInfoData
    {
        #region [속성]

        private string _Ymd;
        public string Ymd
        {
            get { return _Ymd; }
            set { _Ymd = value; }
        }

        private string _DelYn;
        public string DelYn
        {
            get { return _DelYn; }
            set { _DelYn = value; }
        }

        /// <summary>
        /// Reads as 0 until it is set, because it is an int.
        /// </summary>
        private int _TotalCount;
        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }

        private string _YCode;
        public string YCode
        {
            get { return _YCode; }
            set { _YCode = value; }
        }

        #endregion
    }
}
