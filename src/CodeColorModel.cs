/*
 * Holds a color entry as the strings Table, Code, Id and Rgb plus the int ColorIdx, and derives
 * two read-only values from them on every read: IsBackColor from ColorIdx, and Color from Rgb
 * through modCommon.ColorFromArgb_Str.
 */
using System.Data;
using System.Drawing;
using ConvenientLib.Common.Sqls;

namespace lanviNix {
    /// <summary>
    /// 공통코드색상 (버전 4.0)
    /// </summary>
    public class CodeColorModel {


        #region Properties

        private string _Table;
        public string Table {
            get { return _Table; }
            set { _Table = value; }
        }
        private string _Code;
        public string Code {
            get { return _Code; }
            set { _Code = value; }
        }
        private string _Id;
        public string Id {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Rgb;
        public string Rgb {
            get { return _Rgb; }
            set { _Rgb = value; }
        }
        /// <summary>
        /// IsBackColor is true only when ColorIdx is 0; 1, -1 or any other value reads as false.
        /// </summary>
        private int _ColorIdx;
        public int ColorIdx {
            get { return _ColorIdx; }
            set { _ColorIdx = value; }
        }

        //ColorIdx에 따른 색상값으로 변환해주는 프로퍼티 처리(배경색, 글자색 분리)
        public bool IsBackColor { get => ColorIdx == 0; }
        /// <summary>
        /// Color is not cached; it is rebuilt from Rgb on each access, so assigning a new Rgb
        /// changes the next Color read.
        /// </summary>
        public Color Color { get => modCommon.ColorFromArgb_Str(Rgb); }
        #endregion

        #region Constructor
        /// <summary>
        /// 빈 객체생성
        /// </summary>
        public CodeColorModel() {
        }

        public CodeColorModel(IDataReader dr) {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion
    }
}
