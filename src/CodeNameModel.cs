namespace lanviNix
{
    /// <summary>
    /// 공통코드명칭 (버전 4.0)
    /// </summary>
    public class CodeNameModel
    {
        /// <summary>
        /// 코드
        /// </summary>
        private string _Code;
        /// <summary>
        /// This is a plain code and name pair with no reader constructor, so callers fill it by
        /// hand.
        /// </summary>
        public string Code { get => _Code; set => _Code = value; }

        /// <summary>
        /// 명칭
        /// </summary>
        private string _Name;
        public string Name { get => _Name; set => _Name = value; }

    }
}
