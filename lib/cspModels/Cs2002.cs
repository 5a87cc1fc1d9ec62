// cspModels: table models of the cs2002 database; [Column] names the column each property maps to (see DapperMapper).
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Cs2002
{
    /// <summary>Row of the br table (codes and names). Its one reader (BrRepository) selects the code
    /// without its group prefix under the name code.</summary>
    public class Br
    {
        /// <summary>
        /// This is the only column name here without a table prefix. A query that fills Br has to
        /// select the code under exactly this name.
        /// </summary>
        [Column("code")] public string Code { get; set; }
        [Column("br_myung")] public string Myung { get; set; }
    }

    /// <summary>Row of the ch yyyyMM tables (order lines of a visit).</summary>
    public class Ch
    {
        [Column("ch_chk")] public string Chk { get; set; }
        /// <summary>
        /// Chk and SaveChk are separate columns. Both are kept as text and are not converted to
        /// flags.
        /// </summary>
        [Column("ch_savechk")] public string SaveChk { get; set; }
    }

    /// <summary>Row of the jk / hjk tables (unit prices by date).</summary>
    public class Jk
    {
        [Column("jk_code")] public string Code { get; set; }
        /// <summary>
        /// The prices are strings, so the caller must parse them before any arithmetic. An empty or
        /// null value is not turned into 0 by this model.
        /// </summary>
        [Column("jk_bodanga")] public string Bodanga { get; set; }
        [Column("jk_jbdanga")] public string Jbdanga { get; set; }
        [Column("jk_ildanga")] public string Ildanga { get; set; }
    }

    /// <summary>Row of the kt table (treatment history codes).</summary>
    public class Kt
    {
        [Column("kt_code")] public string Code { get; set; }
        [Column("kt_myung")] public string Myung { get; set; }
        [Column("kt_kita")] public string Kita { get; set; }
        [Column("kt_username")] public string Username { get; set; }
        /// <summary>
        /// Seq is text. Sorting by it in C# puts "10" before "9" unless the value is parsed or the
        /// query orders the rows.
        /// </summary>
        [Column("kt_seq")] public string Seq { get; set; }
    }

    /// <summary>Row of the mce / hmce tables (child rows of a medical code).</summary>
    public class Mce
    {
        [Column("mce_code")] public string Code { get; set; }
        /// <summary>
        /// Index is a string, so the same text ordering applies as for Kt.Seq.
        /// </summary>
        [Column("mce_index")] public string Index { get; set; }
    }

    /// <summary>Row of the sugaclassbases table (fee classes).</summary>
    public class SugaClassBases
    {
        [Column("scb_gubun")] public string Gubun { get; set; }
        [Column("scb_lclass")] public string LClass { get; set; }
        [Column("scb_mclass")] public string MClass { get; set; }
        [Column("scb_sclass")] public string SClass { get; set; }
        /// <summary>
        /// The name properties pair with the class codes above: the large, middle and small levels
        /// each have a code and a name.
        /// </summary>
        [Column("scb_lclassname")] public string LClassName { get; set; }
        [Column("scb_mclassname")] public string MClassName { get; set; }
        [Column("scb_sclassname")] public string SClassName { get; set; }
        [Column("scb_etc1")] public string Etc1 { get; set; }
        [Column("scb_etc2")] public string Etc2 { get; set; }
        [Column("scb_etc3")] public string Etc3 { get; set; }
    }

    /// <summary>Row of the tb table.</summary>
    public class Tb
    {
        /// <summary>
        /// Unlike Kt, this table's key and sequence are mapped to int, so they compare as numbers.
        /// </summary>
        [Column("tb_auto")] public int Auto { get; set; }
        [Column("tb_gubun")] public string Gubun { get; set; }
        [Column("tb_myung")] public string Myung { get; set; }
        [Column("tb_seq")] public int Seq { get; set; }
        [Column("tb_chk")] public string Chk { get; set; }
    }

    /// <summary>Row of the tc table (dialysis vital signs).</summary>
    public class Tc
    {
        [Column("tc_chart")] public string Chart { get; set; }
        [Column("tc_ymd")] public string Ymd { get; set; }
        [Column("tc_time")] public string Time { get; set; }
        /// <summary>
        /// The readings are strings. A blank reading stays blank instead of becoming 0, and the
        /// caller parses it before comparing values.
        /// </summary>
        [Column("tc_sbp")] public string Sbp { get; set; }
        [Column("tc_dbp")] public string Dbp { get; set; }
        [Column("tc_hr")] public string Hr { get; set; }
        [Column("tc_bt")] public string Bt { get; set; }
        [Column("tc_bfr")] public string Bfr { get; set; }
        [Column("tc_dfr")] public string Dfr { get; set; }
        [Column("tc_ufr")] public string Ufr { get; set; }
        [Column("tc_ap")] public string Ap { get; set; }
        [Column("tc_vp")] public string Vp { get; set; }
        [Column("tc_username")] public string Username { get; set; }
    }

    /// <summary>Row of the toorecord table (dialysis record, one row per tr_gdauto).</summary>
    public class TooRecord
    {
        /// <summary>
        /// Gdauto is the int column that the summary says has one row per record.
        /// </summary>
        [Column("tr_gdauto")] public int Gdauto { get; set; }
        [Column("tr_machine")] public string Machine { get; set; }
        [Column("tr_stime")] public string Stime { get; set; }
        [Column("tr_snurse")] public string Snurse { get; set; }
        [Column("tr_place")] public string Place { get; set; }
        [Column("tr_bloodkind")] public string Bloodkind { get; set; }
        [Column("tr_priming")] public string Priming { get; set; }
        [Column("tr_anticoagulant")] public string Anticoagulant { get; set; }
        [Column("tr_initial")] public string Initial { get; set; }
        [Column("tr_maintenance")] public string Maintenance { get; set; }
        [Column("tr_total")] public string Total { get; set; }
        [Column("tr_dialyzer")] public string Dialyzer { get; set; }
        [Column("tr_etime")] public string Etime { get; set; }
        [Column("tr_enurse")] public string Enurse { get; set; }
        [Column("tr_type")] public string Type { get; set; }
        [Column("tr_amount")] public string Amount { get; set; }
        [Column("tr_epo")] public string Epo { get; set; }
        /// <summary>
        /// The attribute is the only link between the underscored column and the property; renaming
        /// the property leaves the mapping intact, but editing the column text breaks it.
        /// </summary>
        [Column("tr_anticoagulant_stop_time")] public string AnticoagulantStopTime { get; set; }
        [Column("tr_total_time")] public int TotalTime { get; set; }
        /// <summary>
        /// The weights are doubles and TotalTime is an int, while TargetUf and TotalUf below stay
        /// strings and need parsing by the caller.
        /// </summary>
        [Column("tr_drywt")] public double Drywt { get; set; }
        [Column("tr_prewt")] public double Prewt { get; set; }
        [Column("tr_postwt")] public double Postwt { get; set; }
        [Column("tr_wt_gain")] public double WtGain { get; set; }
        [Column("tr_target_uf")] public string TargetUf { get; set; }
        [Column("tr_total_uf")] public string TotalUf { get; set; }
        [Column("tr_record")] public string Record { get; set; }
        [Column("tr_notes")] public string Notes { get; set; }
        [Column("tr_user")] public string User { get; set; }
        [Column("tr_upuser")] public string Upuser { get; set; }
    }

    /// <summary>Row of the ts_base table (items of the nursing sheet).</summary>
    public class Tsbase
    {
        /// <summary>
        /// The columns share the tb_ prefix and the names tb_auto and tb_seq with Tb, but Auto is
        /// long here and int in Tb, so the two models are not interchangeable.
        /// </summary>
        [Column("tb_auto")] public long Auto { get; set; }
        [Column("tb_name")] public string Name { get; set; }
        [Column("tb_seq")] public int Seq { get; set; }
        [Column("tb_dc")] public string Dc { get; set; }
    }

    /// <summary>Row of the ts_head table (one sheet per chart, date and time).</summary>
    public class Tshead
    {
        /// <summary>
        /// Auto is long. The summary ties one sheet to a chart, date and time, which are held as
        /// Chart, Ymd and Time.
        /// </summary>
        [Column("th_auto")] public long Auto { get; set; }
        [Column("th_chart")] public string Chart { get; set; }
        [Column("th_ymd")] public string Ymd { get; set; }
        [Column("th_time")] public string Time { get; set; }
        [Column("th_username")] public string UserName { get; set; }
    }

    /// <summary>Row of the ts_value table (one value per item and sheet).</summary>
    public class Tsvalue
    {
        [Column("tv_auto")] public long Auto { get; set; }
        [Column("tv_tbauto")] public int TbAuto { get; set; }
        [Column("tv_thauto")] public int ThAuto { get; set; }
        /// <summary>
        /// The value is stored as text whatever kind of item it belongs to.
        /// </summary>
        [Column("tv_value")] public string Value { get; set; }
    }

    /// <summary>Row of the ysformula table (dose formulas).</summary>
    public class Ysformula
    {
        [Column("yf_yscode")] public string Yscode { get; set; }
        /// <summary>
        /// Formula and BaseDose are strings, so any evaluation or parsing happens in the code that
        /// reads them.
        /// </summary>
        [Column("yf_formula")] public string Formula { get; set; }
        [Column("yf_fixed")] public string Fixed { get; set; }
        [Column("yf_basedose")] public string BaseDose { get; set; }
        [Column("yf_etc1")] public string Etc1 { get; set; }
        [Column("yf_etc2")] public string Etc2 { get; set; }
    }

    /// <summary>Row of the bohojalist table (guardians of a patient).</summary>
    public class BohojaList
    {
        [Column("bo_name")] public string Name { get; set; }
        [Column("bo_tel")] public string Tel { get; set; }
        [Column("bo_juso")] public string Juso { get; set; }
        [Column("bo_post")] public string Post { get; set; }
        /// <summary>
        /// All guardian details, including the postal code and relation, are plain strings.
        /// </summary>
        [Column("bo_kwange")] public string Kwange { get; set; }
    }

    /// <summary>Row of the doctor table (consulting rooms and doctors).</summary>
    public class Doctor
    {
        [Column("doctor_myung")] public string Myung { get; set; }
        [Column("doctor_kwamok")] public string Kwamok { get; set; }
        [Column("doctor_saup")] public string Saup { get; set; }
        [Column("doctor_jinryogye")] public string Jinryogye { get; set; }
        [Column("doctor_jungji")] public string Jungji { get; set; }
        [Column("doctor_meonheo")] public string Meonheo { get; set; }
        /// <summary>
        /// Jungji and Kind are strings, not flags or enums, so comparisons go against the stored
        /// text.
        /// </summary>
        [Column("doctor_kind")] public string Kind { get; set; }
    }

    /// <summary>Row of the endo table (endoscopy bookings).</summary>
    public class Endo
    {
        [Column("endo_auto")] public long Auto { get; set; }
        /// <summary>
        /// Both keys are long, matching Auto.
        /// </summary>
        [Column("endo_ykauto")] public long YkAuto { get; set; }
        [Column("endo_gubun")] public string Gubun { get; set; }
        [Column("endo_chart")] public string Chart { get; set; }
        [Column("endo_yuhyung")] public string Yuhyung { get; set; }
        [Column("endo_ykymd")] public string YkYmd { get; set; }
        [Column("endo_yktime")] public string YkTime { get; set; }
        [Column("endo_suname")] public string Suname { get; set; }
        [Column("endo_jumin")] public string Jumin { get; set; }
        [Column("endo_dymd")] public string Dymd { get; set; }
        [Column("endo_dtime")] public string Dtime { get; set; }
        [Column("endo_jinchal")] public string Jinchal { get; set; }
        [Column("endo_ykname")] public string YkName { get; set; }
        [Column("endo_sayu")] public string Sayu { get; set; }
        [Column("endo_check")] public string Check { get; set; }
        [Column("endo_weibgu")] public string Weibgu { get; set; }
        [Column("endo_username")] public string Username { get; set; }
        [Column("endo_etc1")] public string Etc1 { get; set; }
        [Column("endo_etc2")] public string Etc2 { get; set; }
        /// <summary>
        /// The cancel and dc columns come in triples (date, user, cert), the same as Incert for the
        /// booking itself.
        /// </summary>
        [Column("endo_canceldate")] public string CancelDate { get; set; }
        [Column("endo_dcdate")] public string DcDate { get; set; }
        [Column("endo_canceluser")] public string CancelUser { get; set; }
        [Column("endo_dcuser")] public string DcUser { get; set; }
        [Column("endo_incert")] public string Incert { get; set; }
        [Column("endo_cancelcert")] public string CancelCert { get; set; }
        [Column("endo_dccert")] public string DcCert { get; set; }
        [Column("endo_etc3")] public string Etc3 { get; set; }
        [Column("endo_etc4")] public string Etc4 { get; set; }
        [Column("endo_etc5")] public string Etc5 { get; set; }
        [Column("endo_etc6")] public string Etc6 { get; set; }
        [Column("endo_etc7")] public string Etc7 { get; set; }
        [Column("endo_etc8")] public string Etc8 { get; set; }
        [Column("endo_etc9")] public string Etc9 { get; set; }
        [Column("endo_etc10")] public string Etc10 { get; set; }
    }

    /// <summary>Row of the gd tables (order groups).</summary>
    public class Gd
    {
        /// <summary>
        /// Only the key is mapped. Other gd columns a query selects have no property here.
        /// </summary>
        [Column("gd_auto")] public long Auto { get; set; }
    }

    /// <summary>Row of the kgs table (lab test items).</summary>
    public class Kgs
    {
        [Column("gs_code")] public string Code { get; set; }
        [Column("gs_subcode")] public string Subcode { get; set; }
        [Column("gs_dup")] public string Dup { get; set; }
        [Column("gs_tat")] public string Tat { get; set; }
    }

    /// <summary>Row of the la yyyyMM tables (lab results).</summary>
    public class La
    {
        /// <summary>
        /// Only one column of the lab result rows is mapped.
        /// </summary>
        [Column("la_etc4")] public string Etc4 { get; set; }
    }

    /// <summary>Row of the nstpr table (daily TPR sheet).</summary>
    public class Nstpr
    {
        [Column("ntpr_auto")] public int Auto { get; set; }
        /// <summary>
        /// Auto and IbTerm are the only numeric properties. Every reading below is a string.
        /// </summary>
        [Column("ntpr_ibterm")] public int IbTerm { get; set; }
        /// <summary>
        /// The readings come in four numbered slots (temperature, pulse, respiration, low and high
        /// blood pressure, glucose, glucose time and time). The nurse-sign columns have only three.
        /// </summary>
        [Column("ntpr_temperature1")] public string Temperature1 { get; set; }
        [Column("ntpr_temperature2")] public string Temperature2 { get; set; }
        [Column("ntpr_temperature3")] public string Temperature3 { get; set; }
        [Column("ntpr_temperature4")] public string Temperature4 { get; set; }
        [Column("ntpr_pulse1")] public string Pulse1 { get; set; }
        [Column("ntpr_pulse2")] public string Pulse2 { get; set; }
        [Column("ntpr_pulse3")] public string Pulse3 { get; set; }
        [Column("ntpr_pulse4")] public string Pulse4 { get; set; }
        [Column("ntpr_respire1")] public string Respire1 { get; set; }
        [Column("ntpr_respire2")] public string Respire2 { get; set; }
        [Column("ntpr_respire3")] public string Respire3 { get; set; }
        [Column("ntpr_respire4")] public string Respire4 { get; set; }
        [Column("ntpr_bplow1")] public string BpLow1 { get; set; }
        [Column("ntpr_bplow2")] public string BpLow2 { get; set; }
        [Column("ntpr_bplow3")] public string BpLow3 { get; set; }
        [Column("ntpr_bplow4")] public string BpLow4 { get; set; }
        [Column("ntpr_bphigh1")] public string BpHigh1 { get; set; }
        [Column("ntpr_bphigh2")] public string BpHigh2 { get; set; }
        [Column("ntpr_bphigh3")] public string BpHigh3 { get; set; }
        [Column("ntpr_bphigh4")] public string BpHigh4 { get; set; }
        [Column("ntpr_glucose1")] public string Glucose1 { get; set; }
        [Column("ntpr_glucose2")] public string Glucose2 { get; set; }
        [Column("ntpr_glucose3")] public string Glucose3 { get; set; }
        [Column("ntpr_glucose4")] public string Glucose4 { get; set; }
        [Column("ntpr_glucosetime1")] public string GlucoseTime1 { get; set; }
        [Column("ntpr_glucosetime2")] public string GlucoseTime2 { get; set; }
        [Column("ntpr_glucosetime3")] public string GlucoseTime3 { get; set; }
        [Column("ntpr_glucosetime4")] public string GlucoseTime4 { get; set; }
        [Column("ntpr_vstime1")] public string Vstime1 { get; set; }
        [Column("ntpr_vstime2")] public string Vstime2 { get; set; }
        [Column("ntpr_vstime3")] public string Vstime3 { get; set; }
        [Column("ntpr_vstime4")] public string Vstime4 { get; set; }
        [Column("ntpr_nursesign1")] public string NurseSign1 { get; set; }
        [Column("ntpr_nursesign2")] public string NurseSign2 { get; set; }
        [Column("ntpr_nursesign3")] public string NurseSign3 { get; set; }
        [Column("ntpr_ibymd")] public string IbYmd { get; set; }
        [Column("ntpr_ymd")] public string Ymd { get; set; }
        [Column("ntpr_saup")] public string Saup { get; set; }
        [Column("ntpr_chart")] public string Chart { get; set; }
        [Column("ntpr_yuhyung")] public string Yuhyung { get; set; }
        [Column("ntpr_jinchal")] public string Jinchal { get; set; }
        [Column("ntpr_bscode")] public string Bscode { get; set; }
        [Column("ntpr_suname")] public string Suname { get; set; }
        [Column("ntpr_nai")] public string Nai { get; set; }
        [Column("ntpr_sex")] public string Sex { get; set; }
        [Column("ntpr_username")] public string Username { get; set; }
    }

    /// <summary>Row of the printstatus table (what was printed for an order).</summary>
    public class Printstatus
    {
        [Column("ps_ymd")] public string Ymd { get; set; }
        /// <summary>
        /// JyAuto is long, like the other auto keys mapped as long.
        /// </summary>
        [Column("ps_jyauto")] public long JyAuto { get; set; }
        [Column("ps_bucode")] public string BuCode { get; set; }
        [Column("ps_chk")] public string Chk { get; set; }
        /// <summary>
        /// InDate and InUser record the insert, and Update and UpUser the last change; all four are
        /// text.
        /// </summary>
        [Column("ps_indate")] public string InDate { get; set; }
        [Column("ps_inuser")] public string InUser { get; set; }
        [Column("ps_update")] public string Update { get; set; }
        [Column("ps_upuser")] public string UpUser { get; set; }
    }

    /// <summary>Row of the vs table (vital-sign readings).</summary>
    public class Vs
    {
        [Column("vs_time")] public string Time { get; set; }
        [Column("vs_hulap1")] public string Hulap1 { get; set; }
        [Column("vs_hulap2")] public string Hulap2 { get; set; }
        /// <summary>
        /// Every vital sign is a string, so an empty reading survives and comparisons need parsing.
        /// </summary>
        [Column("vs_cheon")] public string Cheon { get; set; }
        [Column("vs_maekbak")] public string Maekbak { get; set; }
        [Column("vs_hohup")] public string Hohup { get; set; }
        [Column("vs_glucose")] public string Glucose { get; set; }
        [Column("vs_username")] public string Username { get; set; }
    }
}
