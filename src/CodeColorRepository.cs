using System;
using System.Collections.Generic;
using System.Drawing;

using ConvenientLib.Common.Utils;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    /// <summary>
    /// lanviNix 에서는 pelnodexCodeMod 모듈을 볼 수 없기 때문에 코드 색상 관련 기능을 여기로 옮김
    /// 인터페이스는 이미 codeMod에 있으며 여기에서는 구현 클래스만 두기로 함
    /// </summary>
    public class CodeColorRepository
    {
        #region 처방 색상은 존재하나 진료 항목 색상은 없어서 Get 메서드 추가

        /// <summary>
        /// 테이블의 코드 색상을 데이터베이스에서 한 번에 읽어 ColorSelector 로 반환한다.
        /// ColorSelector 에서는 테이블이 명시적으로 필요하지 않으며,
        /// id 가 지정된 색상을 먼저 찾고 없으면 id 가 공란인 색상을 반환한다.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static IColorSelector GetColorSelector(string tableName)
        {
            // Every row for the table is loaded in one query, so later lookups through the
            // selector never touch the database again.
            string sql = $@"
SELECT * FROM codecolor 
WHERE cc_table = '{MySqlHelper.EscapeString(tableName + "")}'";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                List<CodeColorModel> codeColors = new List<CodeColorModel>();
                while (reader.Read())
                {
                    codeColors.Add(new CodeColorModel(reader));
                }
                // The selector keeps no table name; the table argument of its indexers is ignored
                // and lookups rely on this query having been scoped to one table.
                return new CodeColorRepository.ColorSelector(codeColors);
            }
        }

        /// <summary>
        /// Lookup tries the exact code and id first, then falls back to the same code with a blank
        /// id; a miss on both yields Color.Empty.
        /// </summary>
        private class ColorSelector : IColorSelector
        {
            private readonly Dictionary<string, Color> _codeColorDict;

            private string GetKey(string code, string id, int colorIdx)
            {
                // Example: code "A1", id "7", index 0 gives the key "A1|7|0". A null id also maps
                // to an empty segment, so it matches the blank-id fallback.
                return $"{code}|{id}|{colorIdx}";
            }

            private Color GetColor(string code, string id, int colorIdx)
            {
                Color color;

                string key = GetKey(code, id, colorIdx);
                color = Color.Empty;
                // id 가 지정된 것 먼저
                if (_codeColorDict.TryGetValue(key, out color))
                {
                    return color;
                }
                // 만약 없다면 id 가 공란인 것
                key = GetKey(code, "", colorIdx);
                // The result of TryGetValue is ignored because a miss leaves color as
                // default(Color), which equals Color.Empty.
                _codeColorDict.TryGetValue(key, out color);
                return color;
            }

            public ColorSelector(IEnumerable<CodeColorModel> codeColors)
            {
                _codeColorDict = new Dictionary<string, Color>();
                foreach (var codeColor in codeColors)
                {
                    string key = GetKey(codeColor.Code, codeColor.Id, codeColor.ColorIdx);
                    // The indexer assignment is used instead of Add, so a duplicate key keeps the
                    // last row read rather than throwing.
                    _codeColorDict[key] = codeColor.Color;
                }
            }

            public Color this[string code, string id]
            {
                // The two- and three-argument forms always use colour index 0.
                get => this[table: "", code, id, colorIdx: 0];
            }

            public Color this[string table, string code, string id]
            {
                get => this[table, code, id, colorIdx: 0];
            }

            public Color this[string table, string code, string id, int colorIdx]
            {
                get => GetColor(code, id, colorIdx);
            }
        }

        #endregion

        public CodeColorRepository()
        {
        }

        /// <summary>
        /// 삽입; 흰색일경우 삭제
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        public static bool Save(CodeColorModel cc)
        {
            try
            {
                // 흰색일 경우 그냥 삭제
                if (cc.Rgb == "255,255,255")
                {
                    // White is treated as "no colour", so the row is removed instead of stored.
                    // Only the exact text "255,255,255" matches; other spellings of white are
                    // saved.
                    return Delete(cc.Table, cc.Code, cc.Id, cc.ColorIdx);
                }

                // REPLACE overwrites any existing row with the same key columns, so saving twice
                // updates instead of duplicating.
                string query = $@"
REPLACE INTO codecolor(
  cc_table, cc_code, cc_id, cc_rgb, cc_coloridx
) VALUES (
  '{MySqlHelper.EscapeString(cc.Table + "")}', '{MySqlHelper.EscapeString(cc.Code + "")}', '{MySqlHelper.EscapeString(cc.Id + "")}', '{MySqlHelper.EscapeString(cc.Rgb + "")}', '{cc.ColorIdx}'
)";
                modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false instead of thrown, so callers must
                // check the return value.
                LogUtils.Save(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 삭제
        /// </summary>
        /// <param name="table"></param>
        /// <param name="code"></param>
        /// <param name="id"></param>
        /// <param name="colorIdx"></param>
        /// <returns></returns>
        public static bool Delete(string table, string code, string id, int colorIdx)
        {
            try
            {
                string query = $@"
DELETE FROM codecolor
WHERE cc_table = '{MySqlHelper.EscapeString(table + "")}'
AND cc_code = '{MySqlHelper.EscapeString(code + "")}'
AND cc_id = '{MySqlHelper.EscapeString(id + "")}'
AND cc_coloridx = '{colorIdx}'";
                modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 색상 반환; 만약 없다면 Color.Empty 반환
        /// </summary>
        /// <param name="table"></param>
        /// <param name="code"></param>
        /// <param name="id"></param>
        /// <param name="colorIdx"></param>
        /// <returns></returns>
        public static Color GetColor(string table, string code, string id, int colorIdx)
        {
            string sql = $@"
Select cc_rgb FROM codecolor
WHERE cc_table = '{MySqlHelper.EscapeString(table + "")}'
AND cc_code = '{MySqlHelper.EscapeString(code + "")}'
AND cc_id = '{MySqlHelper.EscapeString(id + "")}'
AND cc_coloridx = '{colorIdx}'";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                // Only the first matching row is used; no match returns Color.Empty.
                if (reader.Read())
                {
                    CodeColorModel codeColor = new CodeColorModel(reader);
                    return codeColor.Color;
                }

                return Color.Empty;
            }
        }
    }
}
