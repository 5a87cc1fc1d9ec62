using System.Drawing;

namespace lanviNix {
    /// <summary>
    /// SetCliekColor 에 사용할 자주 사용하는 백그라운드 색상
    /// </summary>
    public struct ClickColor {
        public static Color HyangJung => Color.FromArgb(192, 255, 255);       // 향정약 배경색상
        public static Color MaYak => Color.FromArgb(192, 192, 255);  // 마약류 배경색상
        public static Color IbwonPatient => Color.FromArgb(138, 212, 155);  // 입원환자 배경색상
        public static Color TewonPatient => Color.FromArgb(222, 201, 148);  // 퇴원환자 배경색상
        public static Color YuhyungChange => Color.FromArgb(150, 200, 255);  // 유형전환자
        public static Color TewonYak => Color.FromArgb(255, 192, 192);  // 퇴원진료(약포함)
        public static Color SusulOrder => Color.FromArgb(220, 200, 230);  // 수술처방
        public static Color ToosukOrder => Color.FromArgb(250, 200, 150);  // 투석처방
        public static Color PojangColor => Color.FromArgb(215, 215, 200);  // KCD포장색
        public static Color BesikComplete => Color.FromArgb(222, 250, 184);  // 벨식완료 배경(pastel yellow)
        /// <summary>
        /// Any idx above zero gives the green shade; zero or a negative idx gives the red shade.
        /// </summary>
        public static Color get_ActingColor(int idx) => idx > 0 ? Color.FromArgb(200, 255, 200) : Color.FromArgb(255, 200, 200);// 처치약 
        public static Color BackColor_Mc => Color.FromArgb(255, 224, 192);                    // 개인차트 색지정  .. 기본색 희미한 붉은 색조의 오렌지
        public static Color HCheopHotkeyColor => Color.DeepPink;

        /// <summary>
        /// Only "1" and "3" get a tint. "9", null and any other value fall to default and return an
        /// empty Color, which is Color.Empty, not a visible colour.
        /// </summary>
        public static Color 정액구분(string chEtc4) {
            switch (chEtc4) {
                case "1":
                    return Color.FromArgb(254, 214, 254);
                case "3":
                    return Color.FromArgb(192, 255, 192);
                case "9":
                default:
                    return new Color();
            }
        }
    }
}
