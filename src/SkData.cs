/*
 * Reads rows from a disease table named by the caller into SkModel values, and converts a disease
 * name between Korean and English. GetModel is GetList keeping only the first row.
 * ConvertKorEngMyung consults the name-history repository first and falls back to
 * SkRepository.GetLatestModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SkData
    {
        public SkData()
        {
        }

        /// <summary>
        /// 상병테이블 조회
        /// </summary>
        /// <param name="skTbl"></param>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SkModel GetModel(string skTbl, string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(skTbl, fromQuery, whereQuery);
            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                // SkModel is a struct, so the empty case returns an instance whose string fields
                // are all null, not a null reference. Callers must test a field to detect it.
                return default;
            }
        }

        /// <summary>
        /// 상병테이블 목록 조회
        /// </summary>
        /// <param name="skTbl"></param>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SkModel> GetList(string skTbl, string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<SkModel>();

            // The trailing "WHERE 1 = 1 " lets whereQuery be appended as is when it starts with
            // AND, for example "AND sk_code = ...". When whereQuery is omitted the SQL is still
            // valid.
            string sql = $@"
    SELECT {fromQuery} FROM {skTbl}
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sql += whereQuery;
            }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new SkModel(dr));
                }
            }

            // The rows have already been copied into SkModel values, so the table is released
            // before returning.
            dt.Dispose();

            return list;
        }

        public static string ConvertKorEngMyung(ConvertKorEngMyungDto dto)
        {
            var skNames = SkNamesRepository.GetYmdDescModels(dto.Code, dto.Ymd);
            // A Korean-name match means the input was Korean, so its English name is returned. A
            // null Myung matches nothing here or below and falls through.
            var skNameModel = skNames.FirstOrDefault(x => x.KorMyung?.Equals(dto.Myung, StringComparison.OrdinalIgnoreCase) == true);
            if (skNameModel != null)
                return skNameModel.EngMyung;

            skNameModel = skNames.FirstOrDefault(x => x.EngMyung?.Equals(dto.Myung, StringComparison.OrdinalIgnoreCase) == true);
            if (skNameModel != null)
                return skNameModel.KorMyung;

            // With no name-history match, the answer comes from the record GetLatestModel returns
            // for the code, date and Hanbang flag. WSREC.UseEngSkName picks which of its two names
            // to return, and the result is null when no record exists.
            var model = SkRepository.GetLatestModel(dto.Code, dto.Ymd, dto.Hanbang);
            return model is null ? default : (WSREC.UseEngSkName ? model.KorMyung : model.EngMyung);
        }
    }
}
