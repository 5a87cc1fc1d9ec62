/*
 * Maps short code strings to Korean display labels, row colours and diagnosis code arrays. Each
 * mapper is a plain switch with no shared state. Unknown codes fall through to null, or to
 * default(Color) for the colour mapper.
 */
using System.Drawing;

namespace lanviNix {
    public class ConvertHerbsUtils {

        /// <summary>
        /// Only M to P match here; "L", which GagamToText labels, returns null.
        /// </summary>
        public static string GagamToTextBase(string gagam) => gagam switch {
            "M" => "제품가",
            "N" => "용량가",
            "O" => "제품감",
            "P" => "용량감",
            _ => null,
        };

        /// <summary>
        /// "L" gets a base label; M to P give the same words as GagamToTextBase plus a suffix in
        /// parentheses.
        /// </summary>
        public static string GagamToText(string gagam) => gagam switch {
            "L" => "기본",
            "M" => "제품가(加)",
            "N" => "용량가(加)",
            "O" => "제품감(減)",
            "P" => "용량감(減)",
            _ => null,
        };

        /// <summary>
        /// N and M get green tints and P and O get red ones, with M and O stronger than N and P;
        /// any other code returns Color.Empty rather than white.
        /// </summary>
        public static Color GagamToColor(string gagam) => gagam switch {
            "N" => Color.FromArgb ( 200, 255, 200 ),
            "P" => Color.FromArgb ( 255, 200, 200 ),
            "M" => Color.FromArgb ( 175, 255, 175 ),
            "O" => Color.FromArgb ( 255, 175, 175 ),
            _ => default,
        };

        /// <summary>
        /// Codes are two-digit strings with the leading zero, so "1" does not match "01".
        /// </summary>
        public static string HerbsRoomGubunToText(string gubun) => gubun switch {
            "01" => "자체탕전",
            "02" => "공동이용탕전실",
            "03" => "한약국탕전",
            _ => null,
        };

        /// <summary>
        /// Only "3" and "5" are known; every other value returns null.
        /// </summary>
        public static string DocTypeToText(string docType) => docType switch {
            "3" => "한의사",
            "5" => "한약사",
            _ => null,
        };

        /// <summary>
        /// Returns a flag string and a code array; a disease name not listed gives ("", null), so
        /// callers must check both before using the codes.
        /// </summary>
        public static (string, string[]) DiseaseToSkCodes(string disease) {

            string successYn = "";
            string[] codes = null;
            switch (disease) {
                case "월경통":
                    successYn = "1";
                    codes = new string[] {
                        "N944",
                        "N945",
                        "N946"
                    };
                    break;
                case "안면신경마비":
                    successYn = "1";
                    codes = new string[] {
                        "G510"
                    };
                    break;
                case "뇌혈관질환 후유증":
                    // This entry alone uses flag "2" and maps to two codes of different shape, I69
                    // and U234.
                    successYn = "2";
                    codes = new string[] {
                        "I69",
                        "U234"
                    };
                    break;
                case "알레르기성비염":
                    successYn = "1";
                    codes = new string[] {
                        "J30"
                    };
                    break;
                case "기능성소화불량":
                    successYn = "1";
                    codes = new string[] {
                        "K30"
                    };
                    break;
                case "요추추간판탈출증":
                    successYn = "1";
                    codes = new string[] {
                        "M51"
                    };
                    break;
            }

            return (successYn, codes);
        }
    }
}
