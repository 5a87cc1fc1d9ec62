/*
 * Reads the setup table into SetupModel values keyed by su_kwamok and su_no, and updates the
 * su_value of a single entry. GetList and GetModel use the same query pattern as the other tables.
 * GetLogoImage and GetSealImage both go through GetImage, which selects only su_image for one key
 * and passes the bytes to ImgLoad.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SetupData
    {
        public SetupData()
        {

        }

        /// <summary>
        /// SETUP 정보를 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SetupModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0] : new SetupModel();
        }

        /// <summary>
        /// SETUP 정보를 List로 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SetupModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var retValue = new List<SetupModel>();
            var strSql = string.Format(@"
    SELECT {0} FROM setup
WHERE 1 = 1 ", fromQuery);

            if (whereQuery != null)
                strSql += whereQuery;

            var dt = My_SELECT(myCon, strSql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    retValue.Add(new SetupModel(dr));
                }
            }
            dt.Dispose();
            return retValue;
        }

        /// <summary>
        /// saup is matched against su_kwamok. Conversion.Val returns 0 for empty or non-numeric
        /// text, so "", "abc" and "0" all fall back to "01", while "04" is kept.
        /// </summary>
        private static System.Drawing.Image GetImage(string saup, string no)
        {
            if (Conversion.Val(saup) < 1)
                saup = "01";

            // Only su_image is selected, so the other fields come back empty. If no row matches,
            // GetModel returns a default model whose image is null, and null is returned instead
            // of an image.
            var img = GetModel("su_image", $"AND su_kwamok = '{SqlStr(saup)}' AND su_no = '{SqlStr(no)}' ").image;
            return img == null ? null : ImgLoad(img);
        }

        public static System.Drawing.Image GetLogoImage(string saup)
        {
            return GetImage(saup, "040");
        }

        public static System.Drawing.Image GetSealImage(string saup)
        {
            return GetImage(saup, "041");
        }

        /// <summary>
        /// Changes su_value for one kwamok/no pair. No row is created when that pair is absent,
        /// because an UPDATE that matches nothing simply affects no rows.
        /// </summary>
        public static void Update(string kwamok, string no, string result)
        {
            var strSql = $@"
UPDATE setup SET
  su_value = '{SqlStr(result)}'
WHERE su_kwamok = '{SqlStr(kwamok)}'
AND su_no = '{SqlStr(no)}'";

            My_EXECUTE(myCon, strSql, WSREC.DBDir);
        }
    }

    /// <summary>
    /// setup 자료를 조회하기 위한 모델
    /// </summary>
    public struct SetupModel
    {
        /// <summary>
        /// 과목코드[01:외과, 04:내과소아, 49:한방]
        /// </summary>
        public string kwamok;

        /// <summary>
        /// 구분코드[N회차1 E회차2 020:병원명 021:진료과목 025:의료기관기호 040:병원로고 041:도장 056:서명용도장]
        /// </summary>
        public string no;

        /// <summary>
        /// 설정값
        /// </summary>
        public string value;

        /// <summary>
        /// 이미지
        /// </summary>
        public byte[] image;


        public SetupModel(DataRow dRc)
        {
            // nvl maps DBNull to null so that the byte[] cast below does not fail on a NULL
            // su_image. A column missing from the result also yields null, through GetCol.
            object nvl(object data) => Information.IsDBNull(data) == true ? null : data;
            object GetCol(object colNm)
            {
                if (dRc.Table.Columns.Contains(Conversions.ToString(colNm)) == false)
                    return null;

                object retValue = dRc[Conversions.ToString(colNm)];
                return retValue;
            }

            this = new SetupModel();
            // Appending "" turns a missing or NULL column into an empty string before Trim.
            this.kwamok = Strings.Trim(Conversions.ToString(GetCol("su_kwamok") + ""));
            this.no = Strings.Trim(Conversions.ToString(GetCol("su_no") + ""));
            this.value = Strings.Trim(Conversions.ToString(GetCol("su_value") + ""));
            this.image = (byte[])nvl(GetCol("su_image"));
        }
    }
}
