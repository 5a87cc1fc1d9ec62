/*
 * Maps one database row into a plain value struct of trimmed strings plus a byte array, and offers
 * JSON output and a JSON-based equality check over those fields.
 */
using System.Data;

using Microsoft.VisualBasic;

namespace lanviNix {
    using System;

    using Newtonsoft.Json;

    /// <summary>
    /// 2017-09-07 | 환자의 식단, 밥량, 특식, 보호자, 홍보, 식수금지 를 담아두기 위한 (DataRow 복합) 데이터 모델
    /// </summary>
    public struct BaseListModel {
        public string gubun;
        public string code;
        public string myung;
        public string user;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string encData;
        public byte[] blob;

        /// <summary>
        /// Each text field becomes an empty string when its column is absent or holds DBNull,
        /// because the helper returns null and null + "" yields "".
        /// </summary>
        public BaseListModel(DataRow dRc) {
            object getColData(object colNm) {
                if (!dRc.Table.Columns.Contains((string)colNm)) {
                    return null;
                }

                object data = dRc[(string)colNm];

                return !Information.IsDBNull(data) ? data : null;
            }

            gubun = Strings.Trim((getColData("bl_gubun") + ""));
            code = Strings.Trim((getColData("bl_code") + ""));
            myung = Strings.Trim((getColData("bl_myung") + ""));
            user = Strings.Trim((getColData("bl_user") + ""));
            etc1 = Strings.Trim((getColData("bl_etc1") + ""));
            etc2 = Strings.Trim((getColData("bl_etc2") + ""));
            etc3 = Strings.Trim((getColData("bl_etc3") + ""));
            etc4 = Strings.Trim((getColData("bl_etc4") + ""));
            etc5 = Strings.Trim((getColData("bl_etc5") + ""));
            encData = Strings.Trim((getColData("bl_encdata") + ""));
            // The blob stays null when the column is absent or DBNull; any other non-byte[] value
            // makes the cast throw.
            blob = (byte[])getColData("bl_blob");
        }

        public string ToJson() {
            try {
                return JsonConvert.SerializeObject(this);
            } catch (Exception) {
                // A serialization failure is reported as null rather than thrown.
                return null;
            }
        }

        public bool IsEquals(BaseListModel bl) {
            var myJson = this.ToJson();
            var otherJson = bl.ToJson();

            // Equality means identical JSON, so every public field, including the blob contents,
            // must match.
            return Strings.StrComp(otherJson, myJson) == 0;
        }
    }
}
