using System.Runtime.CompilerServices;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    /// <summary>
    /// Base of the spread column helpers (SpreadSearchEvent_*): the sheet they work on, the column(s)
    /// they watch, and the code lookup (YsCheck) shared by the code-entry helpers.
    /// </summary>
    public abstract class SpreadSearchEvent
    {
        private FpSpread _spread;

        /// <summary>
        /// Setting the spread moves the ComboCloseUp subscription to Spread_ComboCloseUp; derived
        /// helpers move their own handlers in their override and call this setter.
        /// </summary>
        protected virtual FpSpread Spread
        {
            get => _spread;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var comboCloseUp = new EditorNotifyEventHandler(Spread_ComboCloseUp);
                if (_spread != null)
                    _spread.ComboCloseUp -= comboCloseUp;
                _spread = value;
                if (_spread != null)
                    _spread.ComboCloseUp += comboCloseUp;
            }
        }

        public int ActiveSheetIndex { get; set; }
        public int Column { get; set; }
        public int[] Columns { get; set; }
        public int YsCodeColumn { get; set; }
        /// <summary>기준일자 (yyyyMMdd): 이 날짜에 중지되지 않은 코드만 찾는다.</summary>
        public string Ymd { get; set; }
        public string Yuhyung { get; set; }
        /// <summary>한방 코드(hys/hyj)를 찾는다.</summary>
        public bool HanBang { get; set; }

        public abstract void Clear();

        internal virtual void Spread_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
        }

        /// <summary>
        /// 약수가코드 확인: the code not stopped on or before ymd (Ymd when empty), with its name and
        /// default dosage. An unknown code gives an empty Code.
        /// </summary>
        protected Event_SpreadCodeSearch.DataStruct YsCheck(string ysCode, string Ymd = "")
        {
            var stData = new Event_SpreadCodeSearch.DataStruct { Code = "", Myung = "" };
            ysCode = Strings.Trim(ysCode);
            if (Operators.CompareString(ysCode, "", false) == 0)
                return stData;
            if (Operators.CompareString(Ymd, "", false) == 0)
                Ymd = this.Ymd ?? "";

            string code = MySqlHelper.EscapeString(ysCode);
            string ymd = MySqlHelper.EscapeString(Ymd);
            YjModel yj = YjData.GetModel("*", $" AND ys_code = '{code}' AND ( ys_jungji = '' OR ys_jungji > '{ymd}' ) ", HanBang);
            if (Operators.CompareString(yj.code, "", false) == 0)
                return stData;
            YsModel ys = YsData.GetModel("*", $" AND ys_code = '{code}' ", HanBang);

            if (Spread != null && ActiveSheetIndex < Spread.Sheets.Count)
                stData.sprRow = Spread.Sheets[ActiveSheetIndex].ActiveRowIndex;
            stData.DataGubun = "약수가";
            stData.Code = yj.code;
            stData.Myung = yj.kormyung;
            stData.Gu = yj.bogu;
            stData.Yewe = yj.yewe;
            stData.ilto = Conversion.Val(ys.ilto);
            stData.Haesu = (int)Conversion.Val(ys.haesu);
            stData.Chongto = (int)Conversion.Val(ys.day);
            stData.Yongbup = ys.yongbup;
            stData.Chamgo = ys.chamgo;
            return stData;
        }
    }
}
