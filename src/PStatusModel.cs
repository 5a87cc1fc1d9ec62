using System;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// PSTATUS 테이블 매핑 모델<br/>
    /// 2021.02.26 추가
    /// </summary>
    public struct PStatusModel
    {
        public long auto;
        /// <summary>
        /// Codes are compared as exact strings such as "0100". Values are trimmed when the model is
        /// loaded.
        /// </summary>
        public string index; //마감구분번호(0000 : 진료마감, 0100 : OPD마감, 0200 : EDI마감)
        public string chart;
        public string status; //상태구분 1 : 삭제, 0 : 정상
        public string sdate;
        public string edate;
        public string dc; //삭제여부 0(아니오), 1(예)
        public string indate; //작성일자
        public string update; //수정일자
        public string dcdate; //삭제일자
        public string inuser; //작성한 사용자 LogID
        public string upuser; //수정한 사용자 LogID
        public string dcuser; //삭제한 사용자 LogID
        public byte[] insign; //작성한 사용자 전자서명
        public byte[] upsign; //수정한 사용자 전자서명
        public byte[] dcsign; //삭제한 사용자 전자서명
        public string incert; //작성한 사용자 전자인증서
        public string upcert; //수정한 사용자 전자인증서
        public string dccert; //삭제한 사용자 전자인증서
        /// <summary>
        /// Claim closing matching compares etc1 with the whole site code, so any extra text stored
        /// after the site code makes the comparison fail.
        /// </summary>
        public string etc1;   //기타(청구일 경우 '사업장기호 {청구서번호} 증번호 1'로 저장됨), 18.2.21 : {청구서번호} 추가
        public string etc2;
        public string etc3;

        public PStatusModel(DataRow dRc)
        {
            // A column missing from the selected list gives null, and null + "" becomes "". This
            // lets partial SELECTs such as "ps_index, ps_sdate" build a model.
            object Columns(object colNm) => dRc.Table.Columns.Contains($"{colNm}") ? dRc[$"{colNm}"] : null;

            object ConvertDbNullToNothing(object data) => Convert.IsDBNull(data) ? null : data;

            // Convert.ToInt64(null) gives 0, so auto is 0 whenever ps_auto was not selected.
            auto = Convert.ToInt64(Columns("ps_auto"));
            index = (Columns("ps_index") + "").Trim();
            chart = (Columns("ps_chart") + "").Trim();
            status = (Columns("ps_status") + "").Trim();
            sdate = (Columns("ps_sdate") + "").Trim();
            edate = (Columns("ps_edate") + "").Trim();
            dc = (Columns("ps_dc") + "").Trim();
            indate = (Columns("ps_indate") + "").Trim();
            update = (Columns("ps_update") + "").Trim();
            dcdate = (Columns("ps_dcdate") + "").Trim();
            inuser = (Columns("ps_inuser") + "").Trim();
            upuser = (Columns("ps_upuser") + "").Trim();
            dcuser = (Columns("ps_dcuser") + "").Trim();
            // A DBNull signature becomes null rather than causing a failed cast to byte[].
            insign = (byte[])ConvertDbNullToNothing(Columns("ps_insign"));
            upsign = (byte[])ConvertDbNullToNothing(Columns("ps_upsign"));
            dcsign = (byte[])ConvertDbNullToNothing(Columns("ps_dcsign"));
            incert = (Columns("ps_incert") + "").Trim();
            upcert = (Columns("ps_upcert") + "").Trim();
            dccert = (Columns("ps_dccert") + "").Trim();
            etc1 = (Columns("ps_etc1") + "").Trim();
            etc2 = (Columns("ps_etc2") + "").Trim();
            etc3 = (Columns("ps_etc3") + "").Trim();
        }
    }
}
