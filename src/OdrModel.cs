/*
 * Maps rows with or_ columns and rows from the operationbase table into value models. OdrModel
 * copies one DataRow into fields and reads each column by name, so a narrowed SELECT leaves absent
 * fields at empty or zero values. OperationBaseData builds a SELECT for operationbase, runs it
 * through modCommon.My_SELECT, wraps each row in an OperationBaseModel and disposes the result
 * table. Its GetModel reuses GetList and returns only the first row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// 오더 모델
    /// </summary>
    public struct OdrModel
    {
        public long auto;           // or_auto
        public string saup;           // or_saup
        public string chart;          // or_chart
        public string ibymd;          // or_ibymd
        public string ymd;            // or_ymd
        public string eymd;           // or_eymd
        public string gubun;          // or_gubun
        public int dup;            // or_dup
        public string code;           // or_code
        public string myung;          // or_myung
        public double ilto;           // or_ilto
        public int haesu;          // or_haesu
        public int chongto;        // or_chongto
        public string yongbup;        // or_yongbup
        public string chamgo;         // or_chamgo
        public string onedose;        // or_onedose
        public string interval;       // or_interval
        public string maxhaesu;       // or_maxhaesu
        public string hcode;          // or_hcode
        public string mcode;          // or_mcode
        public string username;       // or_username
        public string dc;             // or_dc
        public string indate;         // or_indate
        public string update;         // or_update
        public string dcdate;         // or_dcdate
        public string upuser;         // or_upuser
        public string dcuser;         // or_dcuser
        public byte[] insign;          // or_insign
        public byte[] upsign;          // or_upsign
        public byte[] dcsign;          // or_dcsign
        public string incert;         // or_incert
        public string upcert;         // or_upcert
        public string dccert;         // or_dccert
        public string etc1;           // or_etc1
        public string etc2;           // or_etc2
        public string etc3;           // or_etc3
        public string etc4;           // or_etc4
        public string etc5;           // or_etc5

        /// <summary>
        /// DataRow로부터 모델을 생성
        /// </summary>
        public OdrModel(System.Data.DataRow dRc)
        {
            // Zeroing the struct first makes every field assigned before the per-column reads, so
            // any field not read below keeps 0 or null.
            this = new OdrModel();

            // Unlike the ns_ reader, only a missing column becomes null here; a database null
            // comes back as DBNull.Value. Each consumer therefore handles it itself: GetStr's
            // concatenation renders DBNull as an empty string, and GetByte maps it to null.
            Func<object, object> GetVal = colNm =>
            {
                if (!dRc.Table.Columns.Contains(colNm?.ToString()))
                    return null;

                return dRc[Conversions.ToString(colNm)];
            };

            // Gives trimmed text that is never null: a missing column gives "" and " 1T " gives
            // "1T".
            Func<object, string> GetStr = colNm => Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetVal(colNm), "")));

            // This is where DBNull becomes null for the signature columns. A missing column yields
            // null straight from GetVal, and since IsDBNull(null) is false, casting that null also
            // gives null.
            Func<object, byte[]> GetByte = (object data) => Information.IsDBNull(data) ? null : (byte[])data;

            auto = Conversions.ToLong(GetVal("or_auto"));
            saup = GetStr("or_saup");
            chart = GetStr("or_chart");
            ibymd = GetStr("or_ibymd");
            ymd = GetStr("or_ymd");
            eymd = GetStr("or_eymd");
            gubun = GetStr("or_gubun");
            dup = Conversions.ToInteger(GetVal("or_dup"));
            code = GetStr("or_code");
            myung = GetStr("or_myung");
            // ilto is read as a double, and haesu and chongto as integers; a missing column gives
            // 0 through the Conversions helpers.
            ilto = Conversions.ToDouble(GetVal("or_ilto"));
            haesu = Conversions.ToInteger(GetVal("or_haesu"));
            chongto = Conversions.ToInteger(GetVal("or_chongto"));
            yongbup = GetStr("or_yongbup");
            chamgo = GetStr("or_chamgo");
            onedose = GetStr("or_onedose");
            interval = GetStr("or_interval");
            maxhaesu = GetStr("or_maxhaesu");
            hcode = GetStr("or_hcode");
            mcode = GetStr("or_mcode");
            username = GetStr("or_username");
            dc = GetStr("or_dc");
            indate = GetStr("or_indate");
            update = GetStr("or_update");
            dcdate = GetStr("or_dcdate");
            upuser = GetStr("or_upuser");
            dcuser = GetStr("or_dcuser");
            insign = GetByte(GetVal("or_insign"));
            upsign = GetByte(GetVal("or_upsign"));
            dcsign = GetByte(GetVal("or_dcsign"));
            incert = GetStr("or_incert");
            upcert = GetStr("or_upcert");
            dccert = GetStr("or_dccert");
            etc1 = GetStr("or_etc1");
            etc2 = GetStr("or_etc2");
            etc3 = GetStr("or_etc3");
            etc4 = GetStr("or_etc4");
            etc5 = GetStr("or_etc5");
        }
    }

    /// <summary>
    /// 수술기본 데이터
    /// </summary>
    public class OperationBaseData
    {
        public OperationBaseData()
        {
        }

        public static OperationBaseModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var lists = GetList(fromQuery, whereQuery);
            // When no row matches, a freshly constructed OperationBaseModel is returned instead of
            // nothing. Callers therefore always get a value and must inspect its fields to detect
            // a miss.
            return lists.Count > 0 ? lists[0] : new OperationBaseModel();
        }

        public static List<OperationBaseModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var lists = new List<OperationBaseModel>();
            // The fixed WHERE 1 = 1 lets whereQuery be appended verbatim, so it should begin with
            // a connective: " AND x = 1" yields "... WHERE 1 = 1 AND x = 1". fromQuery is inserted
            // as the column list and defaults to *.
            var query = $"\r\n    SELECT {fromQuery} FROM operationbase\r\nWHERE 1 = 1 ";

            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var result = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

            // The Count check only skips the loop; an empty table still reaches Dispose and the
            // method returns an empty list.
            if (result.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in result.Rows)
                {
                    lists.Add(new OperationBaseModel(row));
                }
            }

            result.Dispose();
            return lists;
        }
    }
}
