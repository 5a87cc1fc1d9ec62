/*
 * Builds and sends one electronic-signature certification request for a saved medical record. The
 * constructor checks the certification settings and the user's certIndex, and records the outcome
 * in ok. It then derives the category index, document code, document name and record type
 * ("01"/"03"/"04") from the RequestKind and SaveLogKind. Request() first calls
 * SetEMRCertModelByData, which picks one SetEMRCertModel_ builder by reqkind. That builder selects
 * the record rows by key, fills the header fields of ec and serialises the rows into ec.xml.
 * Request() then passes ec's fields to clsCert.Request only when that XML is non-empty.
 */
using System;
using System.Data;

using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using static lanviNix.modCommon;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.Strings;
using ConvenientLib.Common.Sqls;
using lanviNix.Cert;

namespace lanviNix.Cert
{
    /// <summary>
    /// 인증요청
    /// </summary>
    internal class CertRequest
    {
        /// <summary>
        /// 인증요청 유효성
        /// </summary>
        internal bool ok = true;

        /// <summary>
        /// 요청 분류 인덱스
        /// </summary>
        private string index;
        /// <summary>
        /// 문서코드
        /// </summary>
        private string code;
        /// <summary>
        /// 문서명
        /// </summary>
        private string name;
        /// <summary>
        /// 기록구분 01:저장, 03:수정, 04:삭제
        /// </summary>
        private string ecType = "01";
        /// <summary>
        /// 인증서비스모델
        /// </summary>
        private EMRCertModel ec;
        /// <summary>
        /// 사용자 정보
        /// </summary>
        private readonly cspVarSetup.clsVarSetup.userRecord mUsrR;
        /// <summary>
        /// 요청종류
        /// </summary>
        private readonly RequestKind reqkind;
        /// <summary>
        /// 요청식별키
        /// </summary>
        private readonly RequestKey key;

        /// <summary>
        /// Only derives request metadata; no database work happens until Request().
        /// </summary>
        public CertRequest(cspVarSetup.clsVarSetup.userRecord mUsrR, SaveLogKind kind, RequestKind reqkind, RequestKey key, string code, string name)
        {
            this.mUsrR = mUsrR;
            this.reqkind = reqkind;
            this.key = key;

            // Every builder dereferences key, so a null key marks the request as not valid here.
            if (key == null) { ok = false; }

            if (WSREC.Setup30 == "Y")
            {
                // Reduces to certYes || certIndex == 3; in either case certIndex must lie in 1..3.
                if (mUsrR.certYes || (!mUsrR.certYes && mUsrR.certIndex == 3))
                {
                    int c = mUsrR.certIndex;
                    if (c < 1 || c > 3) { ok = false; }
                }
            }
            else { ok = false; }

            // Example: an enum value of 312 gives kindIndex "312", index "03" and, without a
            // caller code, code "12"; a single-digit value leaves code empty.
            string kindIndex = ((int)reqkind).ToString();
            string kindName = reqkind.ToString();
            index = Format(Val(Left(kindIndex, 1)), "00");
            if (string.IsNullOrEmpty(code))
            {
                // Mid with start 2 keeps every digit after the first.
                this.code = Mid(kindIndex, 2);
                var intKind = (int)reqkind;
                // This range check depends on the integer ordering of the RequestKind members; the
                // same range feeds both psychotherapy builders.
                if (intKind >= (int)RequestKind.진료_정신과_개인정신치료_초기면담 && intKind <= (int)RequestKind.진료_정신과_표현예술치료_최종평가)
                {
                    this.code = "NN" + this.code;
                }
                else if (reqkind == RequestKind.지원_영양실처리기록) { this.code = "A0"; }
            }
            else
            {
                this.code = code;
            }
            // Split with a limit of 2 keeps any later underscores in the second piece, so e.g.
            // 진료_경과기록 yields the default name 경과기록.
            this.name = name == null ? get(Split(kindName, "_", 2), 1) : name;

            // Kinds other than Update and Delete keep the initial "01".
            switch (kind)
            {
                case SaveLogKind.Update: ecType = "03"; break;
                case SaveLogKind.Delete: ecType = "04"; break;
            }
        }

        /// <summary>
        /// 인증 요청
        /// </summary>
        /// <returns></returns>
        internal bool Request()
        {
            // Stops before contacting the certification service when the builder found no rows or
            // reqkind matched no builder.
            if (!SetEMRCertModelByData()) return false;

            // The final flag is true only for a certYes user whose certIndex is not 3.
            return clsCert.Request(mUsrR, index,
                code, ec.saup, ec.weibgu, ec.chart, ec.jinchal, ec.ymd, ec.eauto,
                name, ec.suname, ec.sex, ec.age, ec.bscode, ec.xml,
                (mUsrR.certIndex != 3) && mUsrR.certYes, ecType);
        }

        /// <summary>
        /// Val reads only the leading numeric part of the first three characters, so e.g. "34세"
        /// gives 34; the result is rounded to an int.
        /// </summary>
        private int GetAge(string ymd, string birthday)
        {
            return (int)Math.Round(AgeCalculate(ymd, birthday)._Left(3).Val());
        }

        /// <summary>
        /// Escapes a value for use inside the single-quoted SQL literals built by the builders;
        /// Convert.ToString turns null into an empty string.
        /// </summary>
        private static string Esc(object value)
        {
            return MySqlHelper.EscapeString(Convert.ToString(value));
        }

        /// <summary>
        /// 인증 요청 - 서비스모델에 데이터 넣기
        /// </summary>
        /// <returns></returns>
        private bool SetEMRCertModelByData()
        {
            // Each case fills ec and sets ec.xml only when its query returns rows; unmatched kinds
            // leave ec untouched.
            switch (reqkind)
            {
                case RequestKind.진료_초진차트:
                    SetEMRCertModel_초진차트();
                    break;
                case RequestKind.진료_경과기록:
                case RequestKind.진료_의사지시기록:
                    SetEMRCertModel_ProgressNote();
                    break;
                case RequestKind.병동_VitalSign:
                    SetEMRCertModel_VitalSign();
                    break;
                case RequestKind.제증명_제증명:
                    SetEMRCertModel_제증명();
                    break;
                case RequestKind.지원_영양실처리기록:
                    SetEMRCertModel_영양실처리기록();
                    break;
                case RequestKind.EMR서식:
                    SetEMRCertModel_EMR서식();
                    break;
                case RequestKind.병동_간호기록:
                    SetEMRCertModel_간호기록();
                    break;
                case RequestKind.병동_투약주사기록:
                    SetEMRCertModel_투약주사기록();
                    break;
                case RequestKind.정신_격리강박기록지:
                    SetEMRCertModel_격리강박기록지();
                    break;
                case RequestKind.지원_방사선판독기록:
                    SetEMRCertModel_방사선판독기록();
                    break;
                case RequestKind.태블릿_TABLET_PC_초진:
                case RequestKind.태블릿_TABLET_PC_경과:
                    SetEMRCertModel_TABLET_PC();
                    break;
                default:
                    var intKind = (int)reqkind;
                    // The ranges in this default branch rely on the integer ordering of
                    // RequestKind members, so inserting enum members can move kinds between
                    // builders.
                    if (intKind >= (int)RequestKind.진료_정신과_개인정신치료_초기면담 && intKind <= (int)RequestKind.진료_정신과_개인정신치료_종결면담)
                    {
                        SetEMRCertModel_개인정신치료();
                    }
                    else if (intKind >= (int)RequestKind.진료_정신과_인지치료 && intKind <= (int)RequestKind.진료_정신과_표현예술치료_최종평가)
                    {
                        SetEMRCertModel_집단정신치료();
                    }
                    else if (intKind >= (int)RequestKind.제증명_동의서 && intKind <= (int)RequestKind.제증명_동의서_처방해석3)
                    {
                        SetEMRCertModel_공통서식();
                    }
                    break;
            }

            // A non-empty XML is the single success signal for all builders.
            return !string.IsNullOrEmpty(ec.xml);
        }

        /// <summary>
        /// Reads ec.ymd for the age, so callers must set ec.ymd before calling.
        /// </summary>
        private void SetEcStructByWj(string chart)
        {
            // Patient name, sex and birthday come from the patient master rather than the record
            // row.
            WjModel mdl = WjData.GetModel(chart, "wj_suname, wj_sex, wj_birthday");

            ec.suname = mdl.suname;
            ec.sex = mdl.sex;
            ec.age = $"{GetAge(ec.ymd, mdl.birthday)}";
        }

        /// <summary>
        /// 인증 요청 - TABLET PC 서비스모델 만들기
        /// </summary>
        private void SetEMRCertModel_TABLET_PC()
        {
            // Reads from the "emr" database, not WSREC.DBDir.
            var sql = $"SELECT * FROM tablet_patient WHERE tp_auto = {key.auto} ";
            var dtArray = My_SELECT(myCon, sql, "emr");

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = row["tp_auto"].ToDouble();
                ec.chart = Trim(row["tp_chart"] + "");
                ec.ymd = Trim(row["tp_ymd"] + "");
                // The logged-in user's doctor code is preferred; the chart's doctor is used only
                // when that is blank or whitespace.
                ec.jinchal = mUsrR.Jinchal;
                var wjInfos = clsWj.GetChartInfoModel(ec.chart, ec.ymd);
                if (string.IsNullOrWhiteSpace(ec.jinchal))
                {
                    ec.jinchal = wjInfos.jinchal;
                }
                // The business unit is derived from the doctor and date, so jinchal must be
                // resolved first.
                ec.saup = modCommon.DoctorSaupSeek3(ec.jinchal, ec.ymd);
                ec.weibgu = wjInfos.weibgu;
                // Called after ec.ymd is set, which the age calculation needs.
                SetEcStructByWj(ec.chart);
                ec.bscode = clsIt.getBshData(ec.chart, ec.ymd, "bsh_bscode", "");

                // WriteSchema embeds the table schema with the data.
                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// 인증 요청 - 초진차트 서비스모델 만들기
        /// </summary>
        private void SetEMRCertModel_초진차트()
        {
            var sql = $"SELECT * FROM firstchart WHERE fc_auto = {key.auto} ";
            // Every header field, including patient name, sex and age, comes straight from the
            // firstchart row.
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = row["fc_auto"].ToDouble();
                ec.saup = Trim(row["fc_saup"] + "");
                ec.chart = Trim(row["fc_chart"] + "");
                ec.weibgu = Trim(row["fc_weibgu"] + "");
                ec.jinchal = Trim(row["fc_jinchal"] + "");
                // The record date is the chart's fc_fymd column.
                ec.ymd = Trim(row["fc_fymd"] + "");
                ec.suname = Trim(row["fc_suname"] + "");
                ec.sex = Trim(row["fc_sex"] + "");
                ec.age = Trim(row["fc_age"] + "");
                ec.bscode = clsIt.getBshData(ec.chart, ec.ymd, "bsh_bscode", "");

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// 인증 요청 - VitalSign 서비스모델 만들기
        /// </summary>
        private void SetEMRCertModel_VitalSign()
        {
            var sql = "\r\nSELECT * FROM vs ";
            // With no auto number the query selects all non-deleted vital signs of that chart and
            // date; with one, only that record.
            if (key.auto == 0L)
            {
                sql += $"\r\nWHERE vs_chart = '{Esc(key.chart)}' AND vs_ymd = '{Esc(key.ymd)}' AND vs_dc <> '1' ";
            }
            else
            {
                sql += $"\r\nWHERE vs_auto = {key.auto}";
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                // Header fields come from the first row, while the XML contains every selected
                // row.
                var row = dtArray.Rows[0];
                // Copies key.auto, so in chart-and-date mode eauto is 0.
                ec.eauto = key.auto;
                ec.saup = Trim(row["vs_saup"] + "");
                ec.chart = Trim(row["vs_chart"] + "");
                // Vital signs are always sent with weibgu "1".
                ec.weibgu = "1";
                ec.jinchal = Trim(row["vs_jinchal"] + "");
                ec.ymd = Trim(row["vs_ymd"] + "");
                WjModel mdl = WjData.GetModel(ec.chart, "wj_suname, wj_sex, wj_birthday");
                ec.suname = mdl.suname;
                ec.sex = mdl.sex;
                ec.age = $"{GetAge(ec.ymd, mdl.birthday)}";

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_제증명()
        {
            var sql = $"SELECT * FROM certificatelist WHERE cl_auto = {key.auto} ";
            var dtList = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dtList.Rows.Count != 0)
            {
                sql = $"SELECT * FROM certificatelistattr WHERE cla_clauto = {key.auto} ";
                var dtAttr = My_SELECT(myCon, sql, WSREC.DBDir);
                if (dtAttr.Rows.Count != 0)
                {
                    var row = dtList.Rows[0];
                    ec.eauto = key.auto;
                    ec.saup = Trim(row["cl_saup"] + "");
                    ec.chart = Trim(row["cl_chart"] + "");
                    ec.jinchal = Trim(row["cl_jinchal"] + "");
                    // The certificate's issue date (cl_balhang) serves as the record date.
                    ec.ymd = Trim(row["cl_balhang"] + "");
                    ec.suname = Trim(row["cl_suname"] + "");
                    ec.sex = Trim(row["cl_sex"] + "");
                    ec.age = Trim(row["cl_age"] + "");
                    var itArray = ItData.GetIbwonList(ec.ymd, "bsh_bscode", $"AND it_chart = '{Esc(ec.chart)}'");
                    // weibgu becomes "1" when the admission list for that date has an entry for
                    // the chart, otherwise "2"; bscode is taken from the first entry or left
                    // empty.
                    ec.weibgu = itArray.Count > 0 ? "1" : "2";
                    ec.bscode = itArray.Count > 0 ? itArray[0].Item3.bscode : "";
                    // The header values are already copied into ec, so the list table is no longer
                    // needed.
                    dtList.Dispose();

                    // Only the attribute rows are serialised, not the certificatelist row.
                    ec.xml = CsXML.DataTableToXmlString(dtAttr, name, XmlWriteMode.WriteSchema);
                }
            }
        }

        private void SetEMRCertModel_영양실처리기록()
        {
            var sql = $"SELECT * FROM besiklist WHERE bl_auto = {key.auto} ";
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = row["bl_auto"].ToDouble();
                ec.saup = Trim(row["bl_saup"] + "");
                ec.chart = Trim(row["bl_chart"] + "");
                ec.weibgu = "1";
                ec.ymd = Trim(row["bl_ymd"] + "");
                // The doctor is looked up from the chart's visit info for that date rather than
                // read from besiklist.
                ec.jinchal = clsWj.GetChartInfoModel(ec.chart, ec.ymd).jinchal;
                ec.suname = Trim(row["bl_suname"] + "");
                ec.sex = Trim(row["bl_sex"] + "");
                ec.age = Trim(row["bl_nai"] + "");
                ec.bscode = Trim(row["bl_bscode"] + "");

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_EMR서식()
        {
            var sql = $"SELECT * FROM emrchartforms WHERE ecf_auto = {key.auto} ";
            // Like the tablet builder, this reads from the "emr" database.
            var dtArray = My_SELECT(myCon, sql, "emr");

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = row["ecf_auto"].ToDouble();
                ec.saup = Trim(row["ecf_saup"] + "");
                ec.chart = Trim(row["ecf_chart"] + "");
                ec.weibgu = Trim(row["ecf_weibgu"] + "");
                ec.ymd = Trim(row["ecf_ymd"] + "");
                ec.jinchal = Trim(row["ecf_jinchal"] + "");
                ec.suname = Trim(row["ecf_suname"] + "");
                ec.sex = Trim(row["ecf_sex"] + "");
                ec.age = Trim(row["ecf_nai"] + "");
                ec.bscode = Trim(row["ecf_bscode"] + "");

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_간호기록()
        {
            var sql = "\r\nSELECT * FROM ns \r\nWHERE 1=1 ";

            // An explicit list of auto numbers takes precedence; otherwise all non-deleted notes
            // for the chart and date are selected.
            if (key.autoList != null && key.autoList.Count > 0)
            {
                sql += $"\r\nAND ns_auto IN ({Join(key.autoList.ToArray(), ",")})";
            }
            else
            {
                sql += $"\r\nAND ns_chart = '{Esc(key.chart)}'\r\nAND ns_ymd = '{Esc(key.ymd)}'\r\nAND ns_dc <> '1' ";
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = 0; // 간호기록은 인증서버에 auto 정보 교신 않는다
                ec.saup = Trim(row["ns_saup"]+"");
                ec.chart = Trim(row["ns_chart"] + "");
                ec.weibgu = "1";
                ec.ymd = Trim(row["ns_ymd"] + "");
                ec.jinchal = Trim(row["ns_jinchal"] + "");
                // Demographics and bed code come from the caller's key, not the database.
                ec.suname = key.suname;
                ec.sex = key.sex;
                ec.age = key.age;
                ec.bscode = key.bsCode;

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_공통서식()
        {
            var sql = " SELECT * FROM fixedform\r\nwhere 1=1";

            if (key.autoList != null && key.autoList.Count > 0)
            {
                sql += $" AND ff_auto IN ({Join(key.autoList.ToArray(), ",")}) ";
            }
            else
            {
                sql +=
                    $" AND ff_chart = '{Esc(key.chart)}'\r\nAND ff_ymd = '{Esc(key.ymd)}'\r\nAND ff_time = '{Esc(key.time)}'\r\nAND ff_weibgu = '{Esc(key.weibgu)}'\r\n" +
                    $"AND ff_yuhyung = '{Esc(key.yuhyung)}'\r\nAND ff_jinchal = '{Esc(key.jinchal)}'\r\nAND ff_dc <> '1' ";
                // The ff_gubun filter is skipped for "사용자서식", so every gubun for the other
                // matching keys is included.
                if (key.Gubun != "사용자서식")
                {
                    sql += $" AND ff_gubun = '{Esc(key.Gubun)}' ";
                }
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = 0; // auto는 인증서버에 보낼 필요 없다
                ec.chart = Trim(row["ff_chart"] + "");
                ec.weibgu = Trim(row["ff_weibgu"] + "");
                ec.ymd = Trim(row["ff_ymd"] + "");
                ec.jinchal = Trim(row["ff_jinchal"] + "");
                // fixedform supplies no business-unit column here; it is derived from doctor and
                // date.
                ec.saup = modCommon.DoctorSaupSeek3(ec.jinchal, ec.ymd);
                ec.suname = key.suname;
                ec.sex = key.sex;
                ec.age = key.age;
                ec.bscode = key.bsCode;

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_격리강박기록지()
        {
            var sql = " SELECT * FROM restraint\r\nWHERE 1=1";

            // Auto numbers, when given, replace the chart, date and time filters entirely.
            if (key.autoList != null && key.autoList.Count > 0)
            {
                sql += $" AND rr_auto IN ({Join(key.autoList.ToArray(), ",")}) ";
            }
            else
            {
                sql +=
                    $" AND rr_chart = '{Esc(key.chart)}'\r\nAnd rr_ymd = '{Esc(key.ymd)}'\r\nAND rr_time = '{Esc(key.time)}'\r\nAnd rr_dc <> '1' ";
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                ec.eauto = 0; // 격리강박기록지는 인증서버에 auto 정보 교신 않는다
                ec.chart = Trim(row["rr_chart"] + "");
                ec.weibgu = "1";
                ec.ymd = Trim(row["rr_ymd"] + "");
                ec.jinchal = Trim(row["rr_jinchal"] + "");
                // Business unit is derived from the doctor, as in the common form builder.
                ec.saup = modCommon.DoctorSaupSeek3(ec.jinchal, ec.ymd);
                ec.suname = key.suname;
                ec.sex = key.sex;
                ec.age = key.age;
                ec.bscode = key.bsCode;

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Serves the individual-psychotherapy kinds; ps_gubun is matched against code, which the
        /// constructor may have prefixed with "NN".
        /// </summary>
        private void SetEMRCertModel_개인정신치료()
        {
            // 자료에서 일단 가져온다
            var sql = $"\r\nSELECT * FROM psysingletherapy\r\nWHERE ps_gubun = '{Esc(code)}' ";
            // auto 0 means match by chart and date, excluding cancelled sessions.
            if (key.auto == 0L)
            {
                sql += $" \r\nAND ps_chart = '{Esc(key.chart)}'\r\nAnd ps_ymd = '{Esc(key.ymd)}'\r\nAND ps_cancel <> '1' ";
            }
            else
            {
                sql += $"\r\nAND ps_auto = {key.auto}";
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count > 0)
            {
                var row = dtArray.Rows[0];
                // 서식에서 항목을 가져오기
                DataRowEx.SetFieldsFromStruct(ref ec, row);

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_집단정신치료()
        {
            // 자료에서 일단 가져온다
            var sql = $"\r\nSELECT * FROM psygrouptherapy\r\nINNER JOIN psysingletherapy\r\nON pg_auto = ps_pgauto AND pg_gubun = ps_gubun AND pg_ymd = ps_ymd\r\nWHERE ps_gubun = '{Esc(code)}' ";
            if (key.auto == 0L)
            {
                // In chart-and-date mode both the individual and the group row must be
                // uncancelled.
                sql += $" \r\nAND ps_chart = '{Esc(key.chart)}'\r\nAnd ps_ymd = '{Esc(key.ymd)}'\r\nAND ps_cancel <> '1' \r\nAND pg_cancel <> '1' ";
            }
            else
            {
                sql += $"\r\nAND ps_auto = {key.auto}";
            }
            // Grouping by ps_auto keeps one row per individual record even if several group rows
            // match.
            sql += "\r\nGROUP BY ps_auto ";
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dtArray.Rows.Count > 0)
            {
                // 서식에서 항목을 가져오기
                var row = dtArray.Rows[0];
                DataRowEx.SetFieldsFromStruct(ref ec, row);

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
            dtArray.Dispose();
        }

        private void SetEMRCertModel_투약주사기록()
        {
            // Only business units 01 to 04 and non-deleted entries of the key's chart and date are
            // considered.
            string sql = $"\r\nSELECT * FROM md" +
                            $"\r\nWHERE md_saup IN ('01', '02', '03', '04')" +
                            $"\r\nAND md_chart = '{Esc(key.chart)}'" +
                            $"\r\nAND md_ymd = '{Esc(key.ymd)}'" +
                            $"\r\nAND md_dc <> '1' ";
            // The auto list narrows the chart-and-date filter on md_jyauto instead of replacing
            // it.
            if (key.autoList != null && key.autoList.Count > 0)
            {
                sql += $"\r\nAND md_jyauto IN ({Join(key.autoList.ToArray(), ",")})";
            }
            var dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count != 0)
            {
                var row = dt.Rows[0];
                ec.eauto = 0; // 투약주사기록은 인증서버에 auto 정보 교신 않는다
                ec.saup = Trim(row["md_saup"] + "");
                ec.chart = Trim(row["md_chart"] + "");
                ec.weibgu = "1";
                ec.ymd = Trim(row["md_ymd"] + "");
                ec.jinchal = Trim(row["md_jinchal"] + "");
                // Name comes from the md row; sex and age come from the patient master.
                ec.suname = Trim(row["md_suname"] + "");
                WjModel mdl = WjData.GetModel(ec.chart, "wj_sex, wj_birthday");
                ec.sex = mdl.sex;
                ec.age = $"{GetAge(ec.ymd, mdl.birthday)}";
                ec.bscode = Trim(row["md_bscode"] + "");

                ec.xml = CsXML.DataTableToXmlString(dt, name, XmlWriteMode.WriteSchema);
            }
        }

        private void SetEMRCertModel_ProgressNote()
        {
            // "A" for progress notes, "B" for doctor orders; any other kind gets null and nothing
            // is loaded.
            var gubun = xr();
            if (gubun != null)
            {
                var sql = "\r\nSELECT * FROM progressnote\r\nWHERE 1=1 ";

                // A positive auto selects one note; otherwise every key column must match and
                // deleted notes are skipped.
                if (key.auto > 0L)
                {
                    sql += $"\r\nAND prog_auto = {key.auto}";
                }
                else
                {
                    // gubun is one of xr's fixed letters, so it is inserted without Esc.
                    sql += $"\r\nAND prog_gubun = '{gubun}'" +
                            $"\r\nAND prog_saup = '{Esc(key.saup)}'" +
                            $"\r\nAND prog_weibgu = '{Esc(key.weibgu)}'" +
                            $"\r\nAND prog_chart = '{Esc(key.chart)}'" +
                            $"\r\nAND prog_yuhyung = '{Esc(key.yuhyung)}'" +
                            $"\r\nAND prog_jinchal = '{Esc(key.jinchal)}'" +
                            $"\r\nAND prog_ymd = '{Esc(key.ymd)}'" +
                            $"\r\nAND prog_dc <> '1' ";
                }
                var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

                if (dtArray.Rows.Count != 0)
                {
                    var row = dtArray.Rows[0];
                    // Copies key.auto, so eauto is 0 when the note was found by its key columns.
                    ec.eauto = key.auto;
                    ec.saup = Trim(row["prog_saup"]+"");
                    ec.chart = Trim(row["prog_chart"]+"");
                    ec.weibgu = Trim(row["prog_weibgu"]+"");
                    ec.ymd = Trim(row["prog_ymd"]+"");
                    ec.jinchal = Trim(row["prog_jinchal"]+"");
                    WjModel mdl = WjData.GetModel(ec.chart, "wj_suname, wj_sex, wj_birthday");
                    ec.suname = mdl.suname;
                    ec.sex = mdl.sex;
                    ec.age = $"{GetAge(ec.ymd, mdl.birthday)}";

                    ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
                }
            }
        }

        private void SetEMRCertModel_방사선판독기록()
        {
            var sql = " SELECT * FROM breport WHERE 1=1 ";

            // A positive auto selects one report; otherwise all listed key values must match.
            if (key.auto > 0L)
            {
                sql += $" AND bre_auto = {key.auto}";
            }
            else
            {
                sql += $"\r\nAND bre_gdauto = {key.gdAuto}" +
                        $"\r\nAND bre_jrauto = {key.jrAuto}" +
                        $"\r\nAND bre_chart = '{Esc(key.chart)}'" +
                        $"\r\nAND bre_ymd = '{Esc(key.ymd)}'" +
                        $"\r\nAND bre_yscode = '{Esc(key.ysCode)}'" +
                        $"\r\nAND bre_myung = '{Esc(key.Myung)}'" +
                        $"\r\nAND bre_result = '{Esc(key.Result)}'" +
                        $"\r\nAND bre_pandokjinchal = '{Esc(key.jinchal)}'" +
                        $"\r\nAND bre_meonheo = '{Esc(key.MeonHeo)}'" +
                        $"\r\nAND bre_docname = '{Esc(key.DocName)}'" +
                        $"\r\nAND bre_etc1 = '{Esc(key.FilmDate)}'" +
                        $"\r\nAND bre_etc2 = '{Esc(key.PdDate)}'" +
                        $"\r\nAND bre_etc3 = '{Esc(key.PdTime)}' ";
            }
            var dtArray = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtArray.Rows.Count != 0)
            {
                var row = dtArray.Rows[0];
                // The patient lookup below uses ec.chart and ec.ymd as they stand after this
                // mapping, and then overwrites name, sex and age.
                DataRowEx.SetFieldsFromStruct(ref ec, row);
                WjModel mdl = WjData.GetModel(ec.chart, "wj_suname, wj_sex, wj_birthday");
                ec.suname = mdl.suname;
                ec.sex = mdl.sex;
                ec.age = $"{GetAge(ec.ymd, mdl.birthday)}";

                ec.xml = CsXML.DataTableToXmlString(dtArray, name, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Maps the two progress-note kinds to their prog_gubun letter, and any other kind to null.
        /// </summary>
        private string xr()
        {
            string result;
            switch (reqkind)
            {
                case RequestKind.진료_경과기록: result = "A"; break;
                case RequestKind.진료_의사지시기록: result = "B"; break;
                default: result = null; break;
            }
            return result;
        }
    }
}
