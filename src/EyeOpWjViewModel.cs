/*
 * Pairs an EyeOpModel with a WjModel in one object; both are plain settable references that stay
 * null until a caller assigns them, and neither is checked against the other.
 */
namespace lanviNix
{
    /// <summary>
    /// 회송통합정보 DataView
    /// </summary>
    public class EyeOpWjViewModel
    {
        /// <summary>
        /// 안과수술정보
        /// </summary>
        private EyeOpModel _EyeOp;
        /// <summary>
        /// 회송정보
        /// </summary>
        private WjModel _Wj;

        #region [Constructor]
        public EyeOpWjViewModel()
        {
        }
        #endregion

        #region [Properties]

        public EyeOpModel EyeOp
        {
            get => _EyeOp;
            set => _EyeOp = value;
        }

        public WjModel Wj
        {
            get => _Wj;
            set => _Wj = value;
        }
        #endregion

    }
}
