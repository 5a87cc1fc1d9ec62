/*
 * Builds MySQL views in the b2n schema that present tables of the cs2002 database, and of
 * per-business databases, under fixed column names, by running CREATE VIEW statements through
 * modCommon.My_EXECUTE on the shared myCon connection. Create drops a view and then dispatches by
 * name to a private method that holds that view's SQL. CreateAndUpdate does the same for views
 * that union many per-database tables, but only after a version check. Those union views go
 * through ExecuteRangeQuery, which collects one SELECT per existing table and hands them to
 * CreateViewByQueries to be joined with UNION ALL. Both public entry points drop before creating,
 * because a plain CREATE VIEW fails when the view already exists.
 */
using lanviNix.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using static lanviNix.modCommon;

namespace lanviNix
{
    /// <summary>
    /// No connection is held here: every statement runs on myCon, which comes from the statically
    /// imported modCommon. Instances differ only in the version number given to the constructor.
    /// </summary>
    public class B2NViewBuilder
    {
        /// <summary>
        /// Passed as the database argument of every My_EXECUTE call except the lab view's. The view
        /// names inside the SQL are still qualified with b2n on their own.
        /// </summary>
        private const string SCHEMA = "B2N";
        /// <summary>
        /// The version this builder produces; CreateAndUpdate compares it with the stored previous
        /// version to decide whether a union view must be rebuilt.
        /// </summary>
        private int _lastVersion;

        public B2NViewBuilder(int lastVersion)
        {
            this._lastVersion = lastVersion;
        }

        #region 기초정보 : 부서, 의료진, 병동, 병실, 병상, 검사항목, 용법, 상병, 수술, 바이탈
        /// <summary>
        /// Takes kt rows whose code starts with '16' and uses characters 3 and 4 as both the
        /// department code and the HIRA code. For example, '1605' gives '05', while '1600' is
        /// dropped by the MID filter.
        /// </summary>
        private void CreateNeulDeptMstView()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_dept_mst` AS
SELECT
	substr(`cs2002`.`kt`.`kt_code`, 3, 2) AS `DEPT_CD`,
	`cs2002`.`kt`.`kt_myung` AS `DEPT_NM`,
	substr(`cs2002`.`kt`.`kt_code`, 3, 2) AS `DEPT_HIRA_CD`
FROM
	`cs2002`.`kt`
WHERE
	`cs2002`.`kt`.`kt_code` LIKE '16%'
AND MID(kt_code, 3, 2) <> '00'
";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Produces one row per member. Only user_bu '06' rows get a doctor code, department and
        /// licence number; the last two come from a doctor row whose doctor_ymd is on or before
        /// today. EMP_DVSN_NM is NULL for any user_bu not listed, because that CASE has no ELSE.
        /// EMP_END_DT is user_jungji moved back one day, so a stop date on the 1st of a month
        /// yields the last day of the month before. The change stamp falls back to user_indate when
        /// user_etc4 is NULL or empty.
        /// </summary>
        private void CreateNeulEmpMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_emp_mst` AS
SELECT
	`user_id` AS `EMP_CD`,
	`user_id` AS `EMP_LOGIN_ID`,
  CASE WHEN user_bu = '06' 
       THEN user_jinchal
       ELSE ''
  END emp_dctr_cd,
	`user_name` AS `EMP_NM`,
	CASE
		WHEN `cs2002`.`member`.`user_bu` = '06' THEN '의사'
		WHEN `cs2002`.`member`.`user_bu` = '11' THEN '간호사'
		WHEN `cs2002`.`member`.`user_bu` = '12' THEN '영양사'
		ELSE '직원'
	END AS `EMP_TYPE_NM`,
	CASE
		WHEN `cs2002`.`member`.`user_bu` = '06' THEN (
		SELECT
			`cs2002`.`doctor`.`doctor_kwamok`
		FROM
			`cs2002`.`doctor`
		WHERE
			`cs2002`.`doctor`.`doctor_code` = `cs2002`.`member`.`user_jinchal`
			AND `cs2002`.`doctor`.`doctor_ymd` <= date_format(current_timestamp(), '%Y%m%d')
		LIMIT 1)
		ELSE ''
	END AS `EMP_DEPT_CD`,
	CASE
		WHEN `cs2002`.`member`.`user_bu` = '06' THEN (
		SELECT
			`cs2002`.`doctor`.`doctor_meonheo`
		FROM
			`cs2002`.`doctor`
		WHERE
			`cs2002`.`doctor`.`doctor_code` = `cs2002`.`member`.`user_jinchal`
			AND `cs2002`.`doctor`.`doctor_ymd` <= date_format(current_timestamp(), '%Y%m%d')
		LIMIT 1)
		ELSE ''
	END AS `EMP_LICNO`,
	'' AS `EMP_TELNO`,
	'' AS `EMP_EMAIL`,
	'' AS `EMP_ADRES`,
	CASE
		WHEN `cs2002`.`member`.`user_bu` = '01' THEN '약국'
		WHEN `cs2002`.`member`.`user_bu` = '02' THEN '주사실'
		WHEN `cs2002`.`member`.`user_bu` = '03' THEN '검사실'
		WHEN `cs2002`.`member`.`user_bu` = '04' THEN '물리치료실'
		WHEN `cs2002`.`member`.`user_bu` = '05' THEN '방사선실'
		WHEN `cs2002`.`member`.`user_bu` = '06' THEN '진료실'
		WHEN `cs2002`.`member`.`user_bu` = '07' THEN '접수실'
		WHEN `cs2002`.`member`.`user_bu` = '08' THEN '수술실'
		WHEN `cs2002`.`member`.`user_bu` = '09' THEN '방사선판독실'
		WHEN `cs2002`.`member`.`user_bu` = '10' THEN '응급실'
		WHEN `cs2002`.`member`.`user_bu` = '11' THEN '병동'
		WHEN `cs2002`.`member`.`user_bu` = '12' THEN '영양실'
		WHEN `cs2002`.`member`.`user_bu` = '13' THEN '작업치료실'
		WHEN `cs2002`.`member`.`user_bu` = '14' THEN '가정간호'
		WHEN `cs2002`.`member`.`user_bu` = '20' THEN '투석실'
		WHEN `cs2002`.`member`.`user_bu` = '21' THEN '심사과'
		WHEN `cs2002`.`member`.`user_bu` = '22' THEN '사회사업실'
		WHEN `cs2002`.`member`.`user_bu` = '23' THEN '검안실'
		WHEN `cs2002`.`member`.`user_bu` = '30' THEN '가정간호'
		WHEN `cs2002`.`member`.`user_bu` = '31' THEN '사회사업실'
		WHEN `cs2002`.`member`.`user_bu` = '99' THEN '전부서'
	END AS `EMP_DVSN_NM`,
	'' AS `EMP_POSIT_NM`,
	`cs2002`.`member`.`user_ymd` AS `EMP_BGN_DT`,
	date_format(str_to_date(`cs2002`.`member`.`user_jungji`, '%Y%m%d') + INTERVAL -1 DAY, '%Y%m%d') AS `EMP_END_DT`,
	CASE WHEN IFNULL(user_etc4, '') = ''
			 THEN user_indate 
			 ELSE user_etc4 
	END `EMP_FNL_CHG_DTM`
FROM
	`cs2002`.`member`";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Yields one row per ward and start date because of the GROUP BY on bs_dong and bs_symd.
        /// The ward name is a scalar subquery on the bsbase row with index '0' for that station. It
        /// must match at most one row, or MySQL raises an error when the view is read.
        /// </summary>
        private void CreateNeulWardMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_ward_mst` AS
SELECT
	`cs2002`.`bs`.`bs_dong` AS `WARD_CD`,
	(
	SELECT
		`cs2002`.`bsbase`.`bsb_stationname`
	FROM
		`cs2002`.`bsbase`
	WHERE
		`cs2002`.`bsbase`.`bsb_index` = '0'
		AND `cs2002`.`bsbase`.`bsb_station` = `cs2002`.`bs`.`bs_dong`) AS `WARD_NM`,
	`cs2002`.`bs`.`bs_symd` AS `WARD_BGN_DT`,
	`cs2002`.`bs`.`bs_eymd` AS `WARD_END_DT`,
	'' AS `WARD_FNL_CHG_DTM`
FROM
	`cs2002`.`bs`
GROUP BY
	`cs2002`.`bs`.`bs_dong`,
	`cs2002`.`bs`.`bs_symd`
";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Yields one row per ward, room and start date. The room name casts bs_sil to a signed
        /// number to strip leading zeros, so '0305' becomes '305호'.
        /// </summary>
        private void CreateNeulRoomMst()
        {
            string SQLDEL;

            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_room_mst` AS
SELECT
	`cs2002`.`bs`.`bs_dong` AS `ROOM_WARD_CD`,
	`cs2002`.`bs`.`bs_sil` AS `ROOM_CD`,
	concat(CAST(`cs2002`.`bs`.`bs_sil` AS signed), '호') AS `ROOM_NM`,
	`cs2002`.`bs`.`bs_symd` AS `ROOM_BGN_DT`,
	`cs2002`.`bs`.`bs_eymd` AS `ROOM_END_DT`,
	'' AS `ROOM_FNL_CHG_DTM`
FROM
	`cs2002`.`bs`
GROUP BY
	`bs_dong`,`bs_sil`,	`bs_symd`
";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Expands each bs row into one row per bed by cross joining the numbers 1 to 99 and
        /// keeping those not above bs_bed. A room with bs_bed 4 therefore gives bed codes '01' to
        /// '04', left padded to two digits. No bed number above 99 can be produced. Unlike most
        /// views here, this statement gives no DEFINER clause, so MySQL uses the account that runs
        /// it.
        /// </summary>
        private void CreateNeulBedMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_BED_MST AS
SELECT 
bs_dong BED_WARD_CD,
bs_sil BED_ROOM_CD,
LPAD(BED_CD, 2, '0') BED_CD,
'' BED_NM,
bs_symd BED_BGN_DT,
bs_eymd BED_END_DT,
'' BED_FNL_CHG_DTM
FROM cs2002.bs tt
CROSS JOIN (
    SELECT n AS BED_CD
    FROM (
        SELECT 1 AS n
        UNION SELECT 2
        UNION SELECT 3
        UNION SELECT 4
        UNION SELECT 5
        UNION SELECT 6
        UNION SELECT 7
        UNION SELECT 8
        UNION SELECT 9
        UNION SELECT 10
        UNION SELECT 11
				UNION SELECT 12
        UNION SELECT 13
        UNION SELECT 14
        UNION SELECT 15
        UNION SELECT 16
        UNION SELECT 17
        UNION SELECT 18
        UNION SELECT 19
        UNION SELECT 20
        UNION SELECT 21
        UNION SELECT 22
        UNION SELECT 23
        UNION SELECT 24
        UNION SELECT 25
        UNION SELECT 26
        UNION SELECT 27
        UNION SELECT 28
        UNION SELECT 29
        UNION SELECT 30
        UNION SELECT 31
				UNION SELECT 32
        UNION SELECT 33
        UNION SELECT 34
        UNION SELECT 35
        UNION SELECT 36
        UNION SELECT 37
        UNION SELECT 38
        UNION SELECT 39
        UNION SELECT 40
        UNION SELECT 41
				UNION SELECT 42
        UNION SELECT 43
        UNION SELECT 44
        UNION SELECT 45
        UNION SELECT 46
        UNION SELECT 47
        UNION SELECT 48
        UNION SELECT 49 
        UNION SELECT 50
        UNION SELECT 51
				UNION SELECT 52
        UNION SELECT 53
        UNION SELECT 54
        UNION SELECT 55
        UNION SELECT 56
        UNION SELECT 57
        UNION SELECT 58
        UNION SELECT 59
        UNION SELECT 60    
        UNION SELECT 61
				UNION SELECT 62
        UNION SELECT 63
        UNION SELECT 64
        UNION SELECT 65
        UNION SELECT 66
        UNION SELECT 67
        UNION SELECT 68
        UNION SELECT 69
        UNION SELECT 70                    
        UNION SELECT 71
				UNION SELECT 72
        UNION SELECT 73
        UNION SELECT 74
        UNION SELECT 75
        UNION SELECT 76
        UNION SELECT 77
        UNION SELECT 78
        UNION SELECT 79
        UNION SELECT 80        
        UNION SELECT 81
				UNION SELECT 82
        UNION SELECT 83
        UNION SELECT 84
        UNION SELECT 85
        UNION SELECT 86
        UNION SELECT 87
        UNION SELECT 88
        UNION SELECT 89
        UNION SELECT 90
        UNION SELECT 91
				UNION SELECT 92
        UNION SELECT 93
        UNION SELECT 94
        UNION SELECT 95
        UNION SELECT 96
        UNION SELECT 97
        UNION SELECT 98
        UNION SELECT 99       
    ) AS temp
) AS b
WHERE b.BED_CD <= tt.bs_bed ";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Copies every kgs item, taking the high and low normal values from the male columns.
        /// Every row gets the same fixed, open-ended validity range.
        /// </summary>
        private void CreateNeulLabMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_lab_mst` AS
SELECT
	`gs_code` AS `LAB_CD`,
	`gs_subcode` AS `LAB_DTL_CD`,
	`gs_myung` AS `LAB_CD_NM`,
	`gs_submyung` AS `LAB_DTL_CD_NM`,
	`gs_malehigh` AS `LAB_H_NMVL`,
	`gs_malelow` AS `LAB_L_NMVL`,
  `gs_jungsang` AS `LAB_REF_VALU`,
	'20000101' AS `LAB_BGN_DT`,
	'29991231' AS `LAB_END_DT`,
	'' AS `LAB_FNL_CHG_DTM`
FROM
	`cs2002`.`kgs`
ORDER BY
	`gs_code`,
	`gs_subcode`";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Keeps br codes starting with '13' or '14' and drops their first two characters, so
        /// '1305' becomes usage code '05'.
        /// </summary>
        private void CreateNeulUsagMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_usag_mst` AS
SELECT
	substr(`br_code`, 3) AS `USAG_CD`,
	`br_myung` AS `USAG_CD_NM`,
	'20000101' AS `USAG_BGN_DT`,
	'29991231' AS `USAG_END_DT`,
	'' AS `USAG_FNL_CHG_DTM`
FROM
	`cs2002`.`br`
WHERE
	`br_code` LIKE '13%'
	OR `br_code` LIKE '14%'";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Lists western-medicine diagnoses from sk and repeats the Korean and English names as the
        /// KCD names. Rows with sk_imperfect NULL are excluded too, since NULL &lt;&gt; '1' is not
        /// true.
        /// </summary>
        private void CreateNeulDisWmMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`NEUL_DIS_WM_MST` AS
SELECT
	`sk_code` AS `DIS_WM_CD`,
	`sk_chcode` AS `DIS_WM_KCD_CD`,
	'WM' AS DIS_WM_WKM_DIV_CD,
	`sk_kormyung` AS `DIS_WM_CD_KOR_NM`,
	`sk_engmyung` AS `DIS_WM_CD_ENG_NM`,
	`sk_kormyung` AS `DIS_WM_KCD_CD_KOR_NM`,
	`sk_engmyung` AS `DIS_WM_KCD_CD_ENG_NM`,
	`sk_ymd` AS `DIS_WM_BGN_DT`,
  '' DIS_WM_END_DT,
	'' AS `DIS_WM_FNL_CHG_DTM`
FROM
	`cs2002`.`sk`
WHERE
	`cs2002`.`sk`.`sk_imperfect` <> '1'";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Same shape as the western view but reads hsk and marks rows 'KM'. The division column
        /// comes before the KCD code here, so the two views do not share column order.
        /// </summary>
        private void CreateNeulDisKmMst()
        {
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_DIS_KM_MST AS
SELECT
	sk_code AS DIS_KM_CD,
	'KM' AS DIS_KM_WKM_DIV_CD,
	sk_chcode AS DIS_KM_KCD_CD,
	sk_kormyung AS DIS_KM_CD_KOR_NM,
	sk_engmyung AS DIS_KM_CD_ENG_NM,
	sk_kormyung AS DIS_KM_KCD_CD_KOR_NM,
	sk_engmyung AS DIS_KM_KCD_CD_ENG_NM,
	sk_ymd AS DIS_KM_BGN_DT,
	'' DIS_KM_END_DT,
	'' AS DIS_KM_FNL_CHG_DTM
FROM
	cs2002.hsk
WHERE
	cs2002.hsk.sk_imperfect <> '1'";
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// A constant list of twelve vital codes built from UNION ALL rows, with no table behind
        /// it. CreateNeulVitalInf maps ten of these codes to vs columns; FTBS and AFFD have no
        /// mapping there.
        /// </summary>
        private void CreateNeulVitalMst()
        {
            string va;
            va = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_vital_mst` AS
SELECT
	'SBP' AS `VITAL_CD`,
	'SBP' AS `VITAL_IF_CD`,
	'수축기혈압수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'DBP' AS `VITAL_CD`,
	'DBP' AS `VITAL_IF_CD`,
	'이완기혈압수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'PLSE' AS `VITAL_CD`,
	'PLSE' AS `VITAL_IF_CD`,
	'맥박수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'TMPT' AS `VITAL_CD`,
	'TMPT' AS `VITAL_IF_CD`,
	'체온수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'BRTH' AS `VITAL_CD`,
	'BRTH' AS `VITAL_IF_CD`,
	'호흡수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'OXST' AS `VITAL_CD`,
	'OXST' AS `VITAL_IF_CD`,
	'산소포화도수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'FTBS' AS `VITAL_CD`,
	'FTBS' AS `VITAL_IF_CD`,
	'공복혈당수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'AFFD' AS `VITAL_CD`,
	'AFFD' AS `VITAL_IF_CD`,
	'식후2시간혈당수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'HGHT' AS `VITAL_CD`,
	'HGHT' AS `VITAL_IF_CD`,
	'키수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'WGHT' AS `VITAL_CD`,
	'WGHT' AS `VITAL_IF_CD`,
	'체중수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'DGOS' AS `VITAL_CD`,
	'DGOS' AS `VITAL_IF_CD`,
	'비만도수치' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM`
UNION ALL
SELECT
	'SPOT' AS `VITAL_CD`,
	'SPOT' AS `VITAL_IF_CD`,
	'검사메모내용' AS `VITAL_CD_NM`,
	'' AS `VITAL_UNT_NM`,
	'20000101' AS `VITAL_BGN_DT`,
	'29991231' AS `VITAL_END_DT`,
	'' AS `VITAL_FNL_CHG_DTM` ";
            modCommon.My_EXECUTE(myCon, va, SCHEMA);
        }
        #endregion
        #region 처방 및 처방 코드
        /// <summary>
        /// The inner join on jk_code = ys_code keeps only codes that have a ys row, which supplies
        /// the type and main-ingredient codes.
        /// </summary>
        private void CreateNeulOrdWmMst()
        {
            string SQLDEL;
            #region View List
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`NEUL_ORD_WM_MST` AS
SELECT
	`jk_code` AS `ORD_WM_CD`,
	`jk_ycode` AS `ORD_WM_EDI_CD`,
  'WM' AS ORD_WM_WKM_DIV_CD,
	`jk_kormyung` AS `ORD_WM_CD_KOR_NM`,
	`jk_engname` AS `ORD_WM_CD_ENG_NM`,
	`jk_engmyung` AS `ORD_WM_EDI_CD_KOR_NM`,
	`jk_engname` AS `ORD_WM_EDI_CD_ENG_NM`,
	`ys_yakgu` AS `ORD_WM_TYPE_CD`,
	`ys_sungbun` AS `ORD_WM_MJR_INGD_CD`,
	`jk_ymd` AS `ORD_WM_BGN_DT`,
	'' AS `ORD_WM_END_DT`,
	'' AS `ORD_WM_FNL_CHG_DTM`
FROM
	(`cs2002`.`jk`
JOIN `cs2002`.`ys` ON
	(`cs2002`.`jk`.`jk_code` = `cs2002`.`ys`.`ys_code`))";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Mirrors CreateNeulOrdWmMst on the hjk and hys tables and marks rows 'KM'.
        /// </summary>
        private void CreateNeulOrdKmMst()
        {
            string SQLDEL;
            #region View List
            SQLDEL = @"
CREATE VIEW B2N.NEUL_ORD_KM_MST AS
SELECT
	jk_code AS ORD_KM_CD,
	'KM' AS ORD_KM_WKM_DIV_CD,
	jk_ycode AS ORD_KM_EDI_CD,
	jk_kormyung AS ORD_KM_CD_KOR_NM,
	jk_engname AS ORD_KM_CD_ENG_NM,
	jk_engmyung AS ORD_KM_EDI_CD_KOR_NM,
	jk_engname AS ORD_KM_EDI_CD_ENG_NM,
	ys_yakgu AS ORD_KM_TYPE_CD,
	ys_sungbun AS ORD_KM_MJR_INGD_CD,
	jk_ymd AS ORD_KM_BGN_DT,
	'' AS ORD_KM_END_DT,
	'' AS ORD_KM_FNL_CHG_DTM
FROM
	(cs2002.hjk
JOIN cs2002.hys ON
	(cs2002.hjk.jk_code = cs2002.hys.ys_code))";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }
        #endregion
        #region 환자정보 : 신상, 입원
        /// <summary>
        /// PTNT_RRN_FRNT drops the first two characters of wj_birthday, so an eight-digit YYYYMMDD
        /// birthday becomes YYMMDD.
        /// </summary>
        private void CreateNeulPtntInf()
        {
            string SQLDEL;
            #region View List
            SQLDEL = @"
CREATE ALGORITHM = UNDEFINED DEFINER = `root` @`%` SQL SECURITY DEFINER VIEW `b2n`.`neul_ptnt_inf` AS
SELECT
	`wj_chart` AS `PTNT_NO`,
	`wj_csuname` AS `PTNT_NM`,
	substr(`cs2002`.`wj`.`wj_birthday`, 3) AS `PTNT_RRN_FRNT`,
	`cs2002`.`wj`.`wj_birthday` AS `PTNT_BD_DT`,
	`cs2002`.`wj`.`wj_sex` AS `PTNT_SEX_CD`,
	'' `PTNT_FNL_CHG_DTM`
FROM
	`cs2002`.`wj`";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Splits it_bscode by position: characters 1 to 3 are the ward, 4 to 7 the room and 8 and
        /// 9 the bed. The department is taken from the newest doctor row dated on or before today
        /// for the admitting doctor. When it_update is NULL or empty, the change stamp falls back
        /// to it_indate, since NULL &lt;&gt; '' is not true.
        /// </summary>
        private void CreateNeulAdmInf()
        {
            string SQLDEL;
            #region View List
            SQLDEL = @"
CREATE VIEW B2N.NEUL_ADM_INF AS 
SELECT 
it_chart ADM_PTNT_NO, 
'' ADM_IN_NO,
it_ibymd ADM_IN_DT,
it_ibtime ADM_IN_TIM,
it_teymd ADM_OUT_DT,
it_tetime ADM_OUT_TIM,
LEFT(it_bscode, 3) ADM_WARD_CD,
mid(it_bscode, 4, 4) ADM_ROOM_CD,
mid(it_bscode, 8, 2) ADM_BED_CD,
it_jinchal ADM_DCTR_CD,
(SELECT doctor_kwamok FROM cs2002.doctor WHERE doctor_code = it_jinchal AND doctor_ymd <= DATE_FORMAT(now(), '%Y%m%d') ORDER BY doctor_ymd DESC LIMIT 1 ) ADM_DEPT_CD,
	CASE WHEN it_update <> '' 
			 THEN it_update 
			 ELSE it_indate 
	END ADM_FNL_CHG_DTM
FROM cs2002.it";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }
        #endregion
        #region 실측값 : 바이탈, 체중, 신장, 혈당
        /// <summary>
        /// Unpivots the wide vs table: each vital-sign column becomes its own SELECT, and all of
        /// them are joined with UNION ALL. One vs row can therefore yield up to ten view rows, one
        /// for each non-empty mapped column.
        /// </summary>
        private void CreateNeulVitalInf()
        {
            // Keys are the VITAL_CD values written into each row and must match the codes in
            // CreateNeulVitalMst; values are the vs column that holds that measurement.
            Dictionary<string, string> vitalMaps = new Dictionary<string, string>
            {
                { "SBP", "vs_hulap2" },
                { "DBP", "vs_hulap1" },
                { "PLSE", "vs_maekbak" },
                { "TMPT", "vs_cheon" },
                { "BRTH", "vs_hohup" },
                { "OXST", "vs_spo2" },
                { "HGHT", "vs_height" },
                { "WGHT", "vs_weight" },
                { "DGOS", "vs_bmi" },
                { "SPOT", "vs_etc4" }
            };

            // Placeholders {1} and {2} both take the column name: it is selected as the result
            // value and also filtered to be non-empty. For ("SBP", "vs_hulap2") the SELECT writes
            // 'SBP' and keeps rows where vs_hulap2 <> ''.
            IEnumerable<string> queries = vitalMaps.Select(kv => string.Format(@"
SELECT
	`vs_chart` AS `VITAL_PTNT_NO`,
  '' VITAL_IN_DT,
	`vs_ymd` AS `VITAL_MSRT_DT`,
	`vs_time` AS `VITAL_MSRT_TIM`,
  vs_auto AS VITAL_SEQ,
	'{0}' AS `VITAL_CD`,
	`{1}` AS `VITAL_RSLT_VL`,
	'' AS `VITAL_UNT_NM`,
	CASE WHEN `vs_update` <> '' 
	THEN `vs_update` 
	ELSE `vs_indate` 
	END AS VITAL_FNL_CHG_DTM
FROM
	`cs2002`.`vs`
WHERE
	`{2}` <> ''
AND vs_dc <> '1' ", kv.Key, kv.Value, kv.Value));

            // Each SELECT starts with the newline from its verbatim string, so the joined "UNION
            // ALL" is never glued to the next SELECT keyword.
            modCommon.My_EXECUTE(myCon, $@"
CREATE VIEW b2n.neul_vital_inf AS {string.Join("\r\nUNION ALL", queries)} ", SCHEMA);
        }
        #endregion
        #region 오더, 식이, 수분섭취/배출량
        /// <summary>
        /// Unpivots besiklist, which holds each meal slot in its own set of columns, into one row
        /// per slot that has a meal code and is not cancelled.
        /// </summary>
        private void CreateNeulMealInf()
        {
            // Keys become MEAL_DIV_CD and values are the slot letter inside the column names. For
            // example, "1" with "l" reads bl_l_gubun, bl_l_name and so on. Key "3" has no entry,
            // so no rows carry that division code.
            Dictionary<string, string> bMealDict = new Dictionary<string, string>();
            bMealDict.Add("0", "b");
            bMealDict.Add("1", "l");
            bMealDict.Add("2", "d");
            bMealDict.Add("4", "k");

            #region View List
            // MEAL_WRTE_TIM is characters 9 to 12 of the slot's insert stamp. Each SELECT is
            // trimmed, so the separator added when joining supplies the line breaks.
            IEnumerable<string> bMealQueries = bMealDict.Select(x => $@"
SELECT
	bl_chart MEAL_PTNT_NO,
	'' MEAL_IN_DT,
	'' MEAL_IN_NO,
	bl_ymd MEAL_WRTE_DT,
  MID(bl_{x.Value}_indate, 9, 4) MEAL_WRTE_TIM,
  bl_auto MEAL_SEQ,
	'{x.Key}' MEAL_DIV_CD,
	bl_{x.Value}_gubun MEAL_CD,
	bl_{x.Value}_name MEAL_CD_NM,
	bl_{x.Value}_calory MEAL_CAL_AMT,
	bl_{x.Value}_memo MEAL_MEMO_CONT,
	CASE
		WHEN bl_{x.Value}_update <> ''
	  THEN bl_{x.Value}_update
		ELSE bl_{x.Value}_indate
	END MEAL_FNL_CHG_DTM
FROM
	cs2002.besiklist
WHERE
	bl_{x.Value}_gubun <> ''
	AND bl_{x.Value}_cancel <> '1' ".Trim());
            #endregion

            // The separator is CR LF, then "UNION ALL ", then CR LF, which keeps the trimmed
            // SELECTs on separate lines.
            modCommon.My_EXECUTE(myCon,
                                 @"
CREATE VIEW B2N.NEUL_MEAL_INF AS
" + string.Join($@"{"\r\n"}UNION ALL {"\r\n"}", bMealQueries) + @" ",
                                 SCHEMA);
        }

        /// <summary>
        /// Oral intake columns are filled only when io_in_index is 'O' and are 0 otherwise, while
        /// fluid intake is always carried. For an 'O' row with diet 300, extra 50 and fluid 200
        /// kcal, the calorie sum is 550; a non-'O' row with the same values sums to 200. The intake
        /// kind name is NULL for codes outside the listed seven. The output sum is plain addition,
        /// so a NULL in any output column makes it NULL.
        /// </summary>
        private void CreateNeulIoInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_IO_INF AS
SELECT 
io_chart IO_PTNT_NO,
'' IO_IN_DT,
'' IO_IN_NO,
io_ymd IO_WRTE_DT,
io_time IO_WRTE_TIM,
io_auto IO_SEQ,
io_shift IO_DIV_CD,
CASE WHEN io_in_index = 'O'
     THEN 'Oral'
     WHEN io_in_index = 'L'
     THEN 'L-Tube'
     WHEN io_in_index = 'N'
     THEN 'NPO'
     WHEN io_in_index = 'G'
     THEN 'G-Tube'
     WHEN io_in_index = 'P'
     THEN 'PEG-Tube'
     WHEN io_in_index = 'F'
     THEN 'Fluid'
     WHEN io_in_index = 'J'
     THEN 'J-Tube'
END IO_INTK_ORAL_KND_NM,
CASE WHEN io_in_index = 'O'
	 THEN io_in_dietcal + io_in_etccal 
	 ELSE 0
END IO_INTK_ORAL_CAL_AMT,
CASE WHEN io_in_index = 'O'
	 THEN io_in_water + io_in_etccc 
	 ELSE 0
END IO_INTK_ORAL_WTR_AMT,
io_in_fluidname IO_INTK_FLID_KND_NM,
io_in_fluid IO_INTK_FLID_CAL_AMT,
io_in_fluidcc IO_INTK_FLID_WTR_AMT,
CASE WHEN io_in_index = 'O'
	 THEN io_in_dietcal + io_in_etccal + io_in_fluid
	 ELSE io_in_fluid
END IO_INTK_CAL_SUM_AMT,
CASE WHEN io_in_index = 'O'
	 THEN io_in_water + io_in_etccc + io_in_fluidcc
	 ELSE io_in_fluidcc
END IO_INTK_WTR_SUM_AMT,
io_out_urine IO_OTPT_URNE_AMT,
io_out_stool IO_OTPT_STOL_AMT,
io_out_vomit IO_OTPT_VOMT_AMT,
io_out_etc IO_OTPT_ETC_AMT,
io_out_urine + io_out_stool + io_out_vomit + io_out_etc IO_OTPT_SUM_AMT,
io_etc2 IO_ETC_CONT,
CASE WHEN io_update <> ''
     THEN io_update
     ELSE io_indate
END IO_FNL_CHG_DTM
FROM cs2002.nsiosheet 
WHERE io_dc <> '1'";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Takes only vs rows with a non-empty glucose value that are not cancelled. The measure
        /// time keeps the first four characters of vs_time.
        /// </summary>
        private void CreateNeulBlsgInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_BLSG_INF AS 
SELECT
vs_chart BLSG_PTNT_NO,
'' BLSG_IN_DT,
'' BLSG_IN_NO,
vs_ymd BLSG_MSRT_DT,
vs_auto BLSG_SEQ,
LEFT(vs_time, 4) BLSG_MSRT_TIM,
vs_glucose BLSG_NMVL,
'' BLSG_URNE_NMVL,
'' BLSG_MEMO_CONT,
'' BLSG_FNL_CHG_DTM
FROM cs2002.vs
WHERE vs_glucose <> ''
AND vs_dc <> '1'";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Forms 'B1' and 'B2' store the same six subscores with the halves swapped. B1 keeps
        /// mobility, nutrition and friction in fields 1 to 3 and sensory, moisture and activity in
        /// 4 to 6, while B2 holds them the other way round; each CASE picks the field for that
        /// order. The total is the stored ff_score and is not recomputed from the parts.
        /// </summary>
        private void CreateNeulBdsrInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_BDSR_INF AS 
SELECT 
ff_chart BDSR_PTNT_NO,
'' BDSR_IN_DT,
'' BDSR_IN_NO,
ff_ymd BDSR_ASMT_DT,
LEFT(ff_time, 4) BDSR_ASMT_TIM,
ff_auto BDSR_SEQ,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field1
	 ELSE ff_field4
END BDSR_MBLT_SCRE,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field2
	 ELSE ff_field5
END BDSR_NTRN_SCRE,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field3
	 ELSE ff_field6
END BDSR_FRCT_SCRE,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field4
	 ELSE ff_field1
END BDSR_SSPR_SCRE,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field5
	 ELSE ff_field2
END BDSR_MIST_SCRE,
CASE WHEN ff_gubun = 'B1'
	 THEN ff_field6
	 ELSE ff_field3
END BDSR_ACVT_SCRE,
ff_score BDSR_SUM_SCRE,
CASE WHEN ff_update <> ''
	 THEN ff_update
	 ELSE ff_indate
END BDSR_FNL_CHG_DTM
FROM cs2002.fixedform 
WHERE ff_gubun IN ('B1', 'B2')
AND ff_dc <> '1' ";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Turns the checkbox fields of form 'A1' into points. Where two boxes share an item, the
        /// first match wins: field5 '1' gives 30 even if field6 is also '1'. The total is the
        /// stored ff_score, not the sum of these columns.
        /// </summary>
        private void CreateNeulFallMfsInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_FALL_MFS_INF AS 
SELECT 
ff_chart FALL_MFS_PTNT_NO,
'' FALL_MFS_IN_DT,
'' FALL_MFS_IN_NO,
ff_ymd FALL_MFS_ASMT_DT,
LEFT(ff_time, 4) FALL_MFS_ASMT_TIM,
ff_auto FALL_MFS_SEQ,
CASE WHEN ff_field1 = '1'
	 THEN 25
	 ELSE 0
END FALL_MFS_HOF3M_SCRE,
CASE WHEN ff_field3 = '1'
     THEN 15
     ELSE 0
END FALL_MFS_DIS2OVR_SCRE,
CASE WHEN ff_field5 = '1'
     THEN 30
     WHEN ff_field6 = '1'
     THEN 15
     ELSE 0
END FALL_MFS_AMAID_SCRE,
CASE WHEN ff_field8 = '1'
	 THEN 20
	 ELSE 0
END FALL_MFS_IVHEPL_SCRE,
CASE WHEN ff_field10 = '1'
	 THEN 20
	 WHEN ff_field11 = '1'
	 THEN 10
	 ELSE 0
END FALL_MFS_GTTRSF_SCRE,
CASE WHEN ff_field13 = '1'
	 THEN 15
	 ELSE 0
END FALL_MFS_MTLSTT_SCRE,
ff_score FALL_MFS_SUM_SCRE,
CASE WHEN ff_update <> ''
	 THEN ff_update
	 ELSE ff_indate
END FALL_MFS_FNL_CHG_DTM
FROM cs2002.fixedform 
WHERE ff_gubun = 'A1'
AND ff_dc <> '1' ";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Reads form 'C1'. ff_sebugubun '1', '2' or '3' marks which scale was used (NRS, FPS or
        /// FLACC), and the FLACC total adds its five cast parts. Multi-select groups become
        /// pipe-ended index lists; for example, fields 10 and 12 ticked give '0|2|'. The 1-based
        /// choices in fields 31 and 49 are shifted to 0-based, so '3' becomes '2' and empty stays
        /// empty. For period, PP01 to PP05 map to '0' to '4', and any other non-empty value maps to
        /// '5' and is also copied into the free-text column.
        /// </summary>
        private void CreateNeulPainInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_PAIN_INF AS
SELECT 
ff_chart PAIN_PTNT_NO,
'' PAIN_IN_DT,
'' PAIN_IN_NO,
ff_ymd PAIN_ASMT_DT,
LEFT(ff_time, 4) PAIN_ASMT_TIM,
ff_auto PAIN_SEQ,
ff_field2 PAIN_YN_ETC_CONT,
CASE WHEN ff_field1 = '1'
	 THEN 'Y'
	 ELSE 'N'
END PAIN_YN,
CASE WHEN ff_sebugubun = '1'
	 THEN 'Y'
	 ELSE 'N'
END PAIN_NRS_CHK_YN,
CAST(ff_field3 AS INTEGER) PAIN_NRS_SCRE,
CASE WHEN ff_sebugubun = '2'
	 THEN 'Y'
	 ELSE 'N'
END PAIN_FPS_CHK_YN,
CAST(ff_field4 AS INTEGER) PAIN_FPS_SCRE,
CASE WHEN ff_sebugubun = '3'
	 THEN 'Y'
	 ELSE 'N'
END PAIN_FLACC_CHK_YN,
CAST(ff_field5 AS INTEGER) PAIN_FLACC_FACE_SCRE,
CAST(ff_field6 AS INTEGER) PAIN_FLACC_LEGS_SCRE,
CAST(ff_field7 AS INTEGER) PAIN_FLACC_ACVT_SCRE,
CAST(ff_field8 AS INTEGER) PAIN_FLACC_CRY_SCRE,
CAST(ff_field9 AS INTEGER) PAIN_FLACC_CONS_SCRE,
CAST(ff_field5 AS INTEGER) + CAST(ff_field6 AS INTEGER) + CAST(ff_field7 AS INTEGER) + CAST(ff_field8 AS INTEGER) + CAST(ff_field9 AS INTEGER) PAIN_FLACC_SUM_SCRE,
CONCAT(
  CASE WHEN ff_field10 = '1' THEN '0|' ELSE '' END,
  CASE WHEN ff_field11 = '1' THEN '1|' ELSE '' END,
  CASE WHEN ff_field12 = '1' THEN '2|' ELSE '' END,
  CASE WHEN ff_field13 = '1' THEN '3|' ELSE '' END,
  CASE WHEN ff_field14 = '1' THEN '4|' ELSE '' END
) PAIN_RGN_CD,
ff_field15 PAIN_RGN_ETC_CONT,
CONCAT(
  CASE WHEN ff_field16 = '1' THEN '0|' ELSE '' END,
  CASE WHEN ff_field17 = '1' THEN '1|' ELSE '' END,
  CASE WHEN ff_field18 = '1' THEN '2|' ELSE '' END,
  CASE WHEN ff_field19 = '1' THEN '3|' ELSE '' END,
  CASE WHEN ff_field20 = '1' THEN '4|' ELSE '' END,
  CASE WHEN ff_field21 = '1' THEN '5|' ELSE '' END,
  CASE WHEN ff_field22 = '1' THEN '6|' ELSE '' END,
  CASE WHEN ff_field23 = '1' THEN '7|' ELSE '' END,
  CASE WHEN ff_field24 = '1' THEN '8|' ELSE '' END,
  CASE WHEN ff_field25 = '1' THEN '9|' ELSE '' END,
  CASE WHEN ff_field26 = '1' THEN '10|' ELSE '' END,
  CASE WHEN ff_field27 = '1' THEN '11|' ELSE '' END,
  CASE WHEN ff_field28 = '1' THEN '12|' ELSE '' END,
  CASE WHEN ff_field29 = '1' THEN '13|' ELSE '' END
) PAIN_APCT_CD,
ff_field30 PAIN_APCT_ETC_CONT,
CASE WHEN ff_field31 = ''
	 THEN ''
	 ELSE CAST(CAST(ff_field31 AS INTEGER) - 1 AS CHAR)
END PAIN_FRC_CD,
ff_field32 PAIN_FRC_ETC_CONT,
CASE WHEN ff_field33 = 'PP01'
     THEN '0'
     WHEN ff_field33 = 'PP02'
     THEN '1'
     WHEN ff_field33 = 'PP03'
     THEN '2'
     WHEN ff_field33 = 'PP04'
     THEN '3'
     WHEN ff_field33 = 'PP05'
     THEN '4'
     WHEN ff_field33 <> ''
     THEN '5'
     ELSE ''
END PAIN_PERD_CD,
CASE WHEN ff_field33 NOT IN ('PP01', 'PP02', 'PP03', 'PP04', 'PP05') AND ff_field33 <> ''
     THEN ff_field33
     ELSE ''
END PAIN_PERD_ETC_CONT,
CONCAT(
  CASE WHEN ff_field34 = '1' THEN '0|' ELSE '' END,
  CASE WHEN ff_field35 = '1' THEN '1|' ELSE '' END,
  CASE WHEN ff_field36 = '1' THEN '2|' ELSE '' END,
  CASE WHEN ff_field37 = '1' THEN '3|' ELSE '' END,
  CASE WHEN ff_field38 = '1' THEN '4|' ELSE '' END
) PAIN_SKIN_CD,
ff_field39 PAIN_SKIN_ETC_CONT,
CONCAT(
  CASE WHEN ff_field40 = '1' THEN '0|' ELSE '' END,
  CASE WHEN ff_field41 = '1' THEN '1|' ELSE '' END,
  CASE WHEN ff_field42 = '1' THEN '2|' ELSE '' END,
  CASE WHEN ff_field43 = '1' THEN '3|' ELSE '' END,
  CASE WHEN ff_field44 = '1' THEN '4|' ELSE '' END,
  CASE WHEN ff_field45 = '1' THEN '5|' ELSE '' END
) PAIN_DRUG_CD,
ff_field46 PAIN_DRUG_ETC_CONT,
ff_field47 PAIN_DRUG_KND_NM,
ff_field48 PAIN_ETC_CONT,
CASE WHEN ff_field49 = ''
	 THEN ''
	 ELSE CAST(CAST(ff_field49 AS INTEGER) - 1 AS CHAR)
END PAIN_RSPS_CD,
ff_field50 PAIN_RSPS_ETC_CONT,
CASE WHEN ff_update <> ''
	 THEN ff_update
	 ELSE ff_indate
END PAIN_FNL_CHG_DTM
FROM cs2002.fixedform 
WHERE ff_gubun = 'C1'
AND ff_dc <> '1' ";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Reads certificates of form '0105'. Each detail is a lookup in certificatelistattr by
        /// attribute code, and a missing attribute becomes '' through IFNULL. HAVING without GROUP
        /// BY lets MySQL filter on the DETH_DT alias, so certificates with no death date stay out
        /// of the view.
        /// </summary>
        private void CreateNeulDethInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_DETH_INF AS
SELECT 
cl_chart DETH_PTNT_NO,
cl_auto DETH_SEQ,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'dt사망일' LIMIT 1),
	 '') DETH_DT,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'dt사망시간' LIMIT 1),
	 '') DETH_TIM,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'ta직접사인' LIMIT 1),
	 '') DETH_CUDT_NM_1,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'ta가의원인' LIMIT 1),
	 '') DETH_CUDT_NM_2,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'ta나의원인' LIMIT 1),
	 '') DETH_CUDT_NM_3,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'ta다의원인' LIMIT 1),
	 '') DETH_CUDT_NM_4,
IFNULL(
	(SELECT cla_value FROM cs2002.certificatelistattr 
	 WHERE cla_clauto = cl_auto AND cla_attrcode = 'ta신체상황' LIMIT 1),
	 '') DETH_CUDT_NM_5,
CASE WHEN cl_update <> ''
	 THEN cl_update 
	 ELSE cl_indate
END DETH_FNL_CHG_DTM
FROM cs2002.certificatelist 
WHERE cl_form = '0105'
AND cl_dc <> '1'
HAVING DETH_DT <> '' ";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }
        #endregion
        #region 간호기록, 검사결과, 평가결과
        /// <summary>
        /// The C# string is verbatim, so '\n' reaches MySQL as an escape that its string literal
        /// turns into a newline. The two content parts are joined with one, then trailing CR LF and
        /// LF are stripped. When ns_neyong2 is empty, only ns_neyong1 remains, without a dangling
        /// line break.
        /// </summary>
        private void CreateNeulCareInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_CARE_INF AS
SELECT 
ns_chart CARE_PTNT_NO,
'' CARE_IN_DT,
'' CARE_IN_NO,
ns_ymd CARE_WRTE_DT,
ns_time CARE_WRTE_TIM,
ns_auto CARE_SEQ,
TRIM(TRAILING '\n' FROM TRIM(TRAILING '\r\n' FROM CONCAT(ns_neyong1,'\n' , ns_neyong2))) CARE_CONT,
CASE WHEN ns_update <> ''
	 THEN ns_update
	 ELSE ns_indate
END CARE_FNL_CHG_DTM
FROM cs2002.ns 
WHERE ns_dc <> '1' ";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// The order time is characters 9 to 12 of bre_indate, and the same insert stamp also
        /// serves as the change stamp.
        /// </summary>
        private void CreateNeulImgtstInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_IMGTST_INF AS
SELECT 
bre_chart IMGTST_PTNT_NO,
'' IMGTST_IN_DT,
'' IMGTST_IN_NO,
bre_ymd IMGTST_ORD_DT,
MID(bre_indate, 9, 4) IMGTST_ORD_TIM,
bre_dup IMGTST_SEQ,
bre_yscode IMGTST_ORD_CD,
bre_myung IMGTST_ORD_CD_NM,
bre_result IMGTST_RSLT_CONT,
bre_indate IMGTST_FNL_CHG_DTM
FROM cs2002.breport
WHERE bre_dc <> '1'";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }

        /// <summary>
        /// Maps ldl_index '1' to type 2 and '2' to type 3; index '0' rows, admitted only for
        /// versions '090' and '091', fall to 4. ASMT_CONT is ldl_linetext run through AES_ENCRYPT
        /// and hex encoded, so a reader needs AES_DECRYPT over UNHEX with the same key string. An
        /// empty ADL score becomes NULL through NULLIF before the cast.
        /// </summary>
        private void CreateNeulAsmtInf()
        {
            #region View List
            string SQLDEL;
            SQLDEL = @"
CREATE VIEW B2N.NEUL_ASMT_INF AS
SELECT 
ldl_chart ASMT_PTNT_NO,
'' ASMT_IN_DT,
'' ASMT_IN_NO,
ldl_ymd ASMT_DT,
ldl_auto ASMT_SEQ,
CASE WHEN ldl_index = '1'
	 THEN 2
	 WHEN ldl_index = '2'
	 THEN 3
	 WHEN ldl_index = '3'
	 THEN 1
	 ELSE 4
END ASMT_TYPE_CD,
LEFT(ldl_etc4, 3) ASMT_CLSS_CD,
HEX(AES_ENCRYPT(ldl_linetext, 'b2n')) ASMT_CONT,
CAST(NULLIF(ldl_etc11, '') AS INTEGER) ASMT_ADL_SCRE,
CASE WHEN ldl_updatedate <> '' 
		 THEN ldl_updatedate 
		 ELSE ldl_insertdate 
END ASMT_FNL_CHG_DTM
FROM cs2002.ltcdrglist
WHERE ((ldl_index = '0' AND ldl_version IN ('090', '091')) OR ldl_index IN ('1', '2'))
AND ldl_dc <> '1'";
            #endregion
            modCommon.My_EXECUTE(myCon, SQLDEL, SCHEMA);
        }
        #endregion
        #region Merge views
        /// <summary>
        /// Non-hanbang business databases are searched for js tables. The cast to string is needed
        /// because the query builder returns object.
        /// </summary>
        private void CreateUpdateNeulDisWmInf(string viewName)
        {
            ExecuteRangeQuery(viewName, false, InformationSchemaRepository.GetJsTables, (dbName, table) => (string)GetNeulDisWmInfQuery(dbName, table));
        }
        /// <summary>
        /// The main-diagnosis flag is '1' for the first entry (js_dup 1) when js_weibgu is '2'.
        /// When js_weibgu is '1', the first entry is flagged only if cs2002.ich has a non-cancelled
        /// row for the same business and start date. Every other case copies js_etc1.
        /// </summary>
        private object GetNeulDisWmInfQuery(string dbName, string table)
        {
            return $@"
SELECT 
js_chart DIS_WM_PTNT_NO,
'' DIS_WM_IN_DT,
'' DIS_WM_IN_NO,
js_dup DIS_WM_SORT_SEQ,
js_skcode DIS_WM_CD,
js_etc4 DIS_WM_CD_NM,
'WM' DIS_WM_WKM_DIV_CD,
'' DIS_WM_SURG_YN,
CASE WHEN js_weibgu = '2' AND js_dup = 1
	 THEN '1'
	 WHEN js_weibgu = '2'
	 THEN js_etc1
	 WHEN js_weibgu = '1' AND js_dup = 1 AND EXISTS(SELECT 1 FROM cs2002.ich WHERE ch_saup = js_saup AND ch_startymd = js_ymd AND ch_dc <> '1')
	 THEN '1'
	 ELSE js_etc1
END DIS_WM_MJR_DIS_YN,
js_symd DIS_WM_WRTE_DT,
js_symd DIS_WM_BGN_DT,
'' DIS_WM_END_DT,
js_indate DIS_WM_FNL_CHG_DTM
FROM {dbName}.{table}";
        }
        /// <summary>
        /// Same as the western diagnosis view, but passes hanbang true so the hanbang business
        /// databases are listed.
        /// </summary>
        private void CreateUpdateNeulDisKmInf(string viewName)
        {
            ExecuteRangeQuery(viewName, true, InformationSchemaRepository.GetJsTables, (dbName, table) => (string)GetNeulDisKmInfQuery(dbName, table));
        }
        /// <summary>
        /// Identical logic to GetNeulDisWmInfQuery apart from the 'KM' prefix and division value.
        /// It still checks the shared cs2002.ich table.
        /// </summary>
        private object GetNeulDisKmInfQuery(string dbName, string table)
        {
            return $@"
SELECT 
js_chart DIS_KM_PTNT_NO,
'' DIS_KM_IN_DT,
'' DIS_KM_IN_NO,
js_dup DIS_KM_SORT_SEQ,
js_skcode DIS_KM_CD,
js_etc4 DIS_KM_CD_NM,
'KM' DIS_KM_WKM_DIV_CD,
'' DIS_KM_SURG_YN,
CASE WHEN js_weibgu = '2' AND js_dup = 1
	 THEN '1'
	 WHEN js_weibgu = '2'
	 THEN js_etc1
	 WHEN js_weibgu = '1' AND js_dup = 1 AND EXISTS(SELECT 1 FROM cs2002.ich WHERE ch_saup = js_saup AND ch_startymd = js_ymd AND ch_dc <> '1')
	 THEN '1'
	 ELSE js_etc1
END DIS_KM_MJR_DIS_YN,
js_symd DIS_KM_WRTE_DT,
js_symd DIS_KM_BGN_DT,
'' DIS_KM_END_DT,
js_indate DIS_KM_FNL_CHG_DTM
FROM {dbName}.{table}";
        }

        /// <summary>
        /// Reads the jy tables of the non-hanbang business databases.
        /// </summary>
        private void CreateUpdateNeulOrdWmInf(string viewName)
        {
            ExecuteRangeQuery(viewName, false, InformationSchemaRepository.GetJyTables, (dbName, table) => GetNeulDisOrdWmQuery(dbName, table));
        }
        /// <summary>
        /// The time and change stamp use jy_etc3 when it is set and jy_etc2 otherwise; the time is
        /// characters 9 to 12. The EDI code is the newest jk row dated on or before the order date.
        /// Rows with an empty code are left for the symptom view and jy_gu '8' is skipped.
        /// Cancelled orders stay in and are flagged through ORD_WM_DC_YN.
        /// </summary>
        private string GetNeulDisOrdWmQuery(string dbName, string table)
        {
            return $@"
SELECT 
jy_chart ORD_WM_PTNT_NO,
'' ORD_WM_IN_DT,
'' ORD_WM_IN_NO,
jy_ymd ORD_WM_DT,
CASE WHEN jy_etc3 <> ''
     THEN MID(jy_etc3, 9, 4)
     ELSE MID(jy_etc2, 9, 4)
END ORD_WM_TIM,
jy_auto ORD_WM_SEQ,
jy_yscode ORD_WM_CD,
(SELECT jk_ycode FROM cs2002.jk WHERE jk_code = jy_yscode AND jk_ymd <= jy_ymd ORDER BY jk_ymd DESC LIMIT 1) ORD_WM_EDI_CD, #처방EDI코드
jy_myung ORD_WM_CD_NM,
'WM' ORD_WM_WKM_DIV_CD,
jy_ilto ORD_WM_DSAG,
jy_haesu ORD_WM_FREQ,
jy_chongto ORD_WM_DAY_CNT,
jy_yongbup ORD_WM_USAG_CD,
jy_jinchal ORD_WM_DCTR_CD,
CASE WHEN jy_bilto = 1
	 THEN 'Y'
	 ELSE 'N'
END ORD_WM_INJT_YN,
CASE WHEN jy_dc = '1'
	 THEN 'Y'
	 ELSE 'N'
END ORD_WM_DC_YN,
CASE WHEN jy_etc3 <> ''
     THEN jy_etc3
     ELSE jy_etc2
END ORD_WM_FNL_CHG_DTM
FROM {dbName}.{table}
WHERE jy_yscode <> ''
AND jy_gu <> '8' ";
        }

        /// <summary>
        /// Same as the western order view over the hanbang databases.
        /// </summary>
        private void CreateUpdateNeulOrdKmInf(string viewName)
        {
            ExecuteRangeQuery(viewName, true, InformationSchemaRepository.GetJyTables, (dbName, table) => GetNeulDisOrdKmQuery(dbName, table));
        }
        /// <summary>
        /// Matches GetNeulDisOrdWmQuery except that the EDI code comes from cs2002.hjk and the rows
        /// are marked 'KM'.
        /// </summary>
        private string GetNeulDisOrdKmQuery(string dbName, string table)
        {
            return $@"
SELECT 
jy_chart ORD_KM_PTNT_NO,
'' ORD_KM_IN_DT,
'' ORD_KM_IN_NO,
jy_ymd ORD_KM_DT,
CASE WHEN jy_etc3 <> ''
     THEN MID(jy_etc3, 9, 4)
     ELSE MID(jy_etc2, 9, 4)
END ORD_KM_TIM,
jy_auto ORD_KM_SEQ,
jy_yscode ORD_KM_CD,
(SELECT jk_ycode FROM cs2002.hjk WHERE jk_code = jy_yscode AND jk_ymd <= jy_ymd ORDER BY jk_ymd DESC LIMIT 1) ORD_KM_EDI_CD, #처방EDI코드
jy_myung ORD_KM_CD_NM,
'KM' ORD_KM_WKM_DIV_CD,
jy_ilto ORD_KM_DSAG,
jy_haesu ORD_KM_FREQ,
jy_chongto ORD_KM_DAY_CNT,
jy_yongbup ORD_KM_USAG_CD,
jy_jinchal ORD_KM_DCTR_CD,
CASE WHEN jy_bilto = 1
	 THEN 'Y'
	 ELSE 'N'
END ORD_KM_INJT_YN,
CASE WHEN jy_dc = '1'
	 THEN 'Y'
	 ELSE 'N'
END ORD_KM_DC_YN,
CASE WHEN jy_etc3 <> ''
     THEN jy_etc3
     ELSE jy_etc2
END ORD_KM_FNL_CHG_DTM
FROM {dbName}.{table}
WHERE jy_yscode <> ''
AND jy_gu <> '8' ";
        }

        /// <summary>
        /// Does not use ExecuteRangeQuery: it lists la tables directly and passes WSREC.DBDir as
        /// the database argument instead of SCHEMA.
        /// </summary>
        private void CreateUpdateNeulLabInf(string viewName)
        {
            IEnumerable<string> queries = InformationSchemaRepository.GetLaTables().Select(laTbl => GetNeulLabInfQuery(laTbl));
            CreateViewByQueries(queries, viewName, WSREC.DBDir);
        }
        /// <summary>
        /// Pairs each la result table with its ch order table by replacing every "la" in the name,
        /// so "la01" looks for "ch01". When the ch table does not exist under WSREC.DBDir the
        /// result is "", which CreateViewByQueries drops. The SELECT names both tables under
        /// cs2002.
        /// </summary>
        private string GetNeulLabInfQuery(string laTbl)
        {
            string result;
            string chTbl = laTbl.Replace("la", "ch");
            if (!TableManagement.Instance.Exists(WSREC.DBDir, chTbl))
            {
                result = "";
            }
            else
            {
                result = $@"
SELECT 
ch_chart LAB_PTNT_NO,
'' LAB_IN_DT,
'' LAB_IN_NO,
ch_ymd LAB_ORD_DT,
MID(ch_indate, 9, 4) LAB_ORD_TIM,
la_auto LAB_SEQ,
ch_yscode LAB_CD,
la_subcode LAB_DTL_CD,
la_submyung LAB_CD_NM,
la_values LAB_RSLT_VL,
la_jungsang LAB_REF_VALU,
'' LAB_HL_RSLT_VL,
'' LAB_RSLT_CONT,
la_danwi LAB_RSLT_UNT_NM,
CASE WHEN la_opdate <> ''
 	 THEN la_opdate
 	 ELSE la_indate
END LAB_FNL_CHG_DTM
FROM cs2002.{chTbl}
INNER JOIN cs2002.{laTbl}
ON ch_auto = la_chauto AND la_dc <> '1'
WHERE ch_dc <> '1'";
            }
            return result;
        }

        /// <summary>
        /// Uses the same jy tables as the western orders but keeps the complementary rows: those
        /// without a code.
        /// </summary>
        private void CreateUpdateNeulSympInf(string viewName)
        {
            ExecuteRangeQuery(viewName, false, InformationSchemaRepository.GetJyTables, (dbName, table) => (string)GetNeulDisSympQuery(dbName, table));
        }

        /// <summary>
        /// Rows with an empty jy_yscode but non-empty jy_myung are free-text symptoms. Cancelled
        /// rows are excluded here, unlike the order views.
        /// </summary>
        private object GetNeulDisSympQuery(string dbName, string table)
        {
            return $@"
SELECT 
jy_chart SYMP_PTNT_NO,
'' SYMP_IN_DT,
'' SYMP_IN_NO,
jy_ymd SYMP_WRTE_DT,
CASE WHEN jy_etc3 <> ''
     THEN MID(jy_etc3, 9, 4)
     ELSE MID(jy_etc2, 9, 4)
END SYMP_WRTE_TIM,
jy_auto SYMP_SEQ,
jy_myung SYMP_CONT,
CASE WHEN jy_etc3 <> ''
     THEN jy_etc3
     ELSE jy_etc2
END SYMP_FNL_CHG_DTM
FROM {dbName}.{table}
WHERE jy_dc <> '1'
AND jy_yscode = ''
AND jy_myung <> ''";
        }

        /// <summary>
        /// Shared by both the lab view and ExecuteRangeQuery to build one view from many SELECT
        /// statements.
        /// </summary>
        private void CreateViewByQueries(IEnumerable<string> queries, string viewName, string dbName)
        {
            // Null or empty queries are dropped before joining. Each remaining query starts with
            // its own newline, which keeps "UNION ALL" apart from the next SELECT.
            string unionQueries = string.Join($"{ "\r\n" }UNION ALL", queries.Where(q => !string.IsNullOrEmpty(q)));

            // With no usable query nothing is executed, so the view the caller already dropped
            // stays absent.
            if (!string.IsNullOrWhiteSpace(unionQueries))
            {
                // Trim removes the leading newline of the first SELECT before the header is
                // prepended.
                unionQueries = $"CREATE VIEW b2n.{viewName} AS" + "\r\n" + unionQueries.Trim();
                modCommon.My_EXECUTE(myCon, unionQueries, dbName);
            }
        }

        /// <summary>
        /// Gathers one SELECT per existing table across all business databases of the requested
        /// kind and builds the view from them. tablesFunc lists candidate tables for a database,
        /// and queryFunc turns a database and table into a SELECT.
        /// </summary>
        private void ExecuteRangeQuery(string viewName, bool hanbang, Func<string, List<string>> tablesFunc, Func<string, string, string> queryFunc)
        {
            List<string> saups = modCommon.GetSaups(hanbang);
            // Business codes from GetSaups are turned into database names through
            // GetJinDBNameBySaup, in the same order.
            List<string> jinDBs = saups.Select(x => modCommon.GetJinDBNameBySaup(x)).ToList();

            List<string> queries = new List<string>();
            foreach (string dbName in jinDBs)
            {
                // Existence is checked per table, so a listed table that is missing yields null
                // instead of a SELECT that would make the whole CREATE VIEW fail.
                IEnumerable<string> tempQuery = tablesFunc(dbName).Select(x => TableManagement.Instance.Exists(dbName, x) ? queryFunc(dbName, x) : null);
                queries.AddRange(tempQuery.Where(q => !string.IsNullOrEmpty(q)));
            }

            // When no table exists in any database, no statement is run and the view stays
            // dropped.
            if (queries.Count > 0)
            {
                CreateViewByQueries(queries, viewName, SCHEMA);
            }
        }
        #endregion

        /// <summary>
        /// IF EXISTS keeps the drop from failing when the view is not there. The name is placed
        /// between backticks inside b2n.
        /// </summary>
        public void DropView(string viewName)
        {
            string query = $"DROP VIEW IF EXISTS `b2n`.`{viewName}`";
            modCommon.My_EXECUTE(myCon, query, SCHEMA);
        }

        /// <summary>
        /// Always drops first, so the case-sensitive name must match a case exactly. An unknown
        /// name still drops that view but creates nothing.
        /// </summary>
        public void Create(string viewName)
        {
            DropView(viewName);
            switch (viewName)
            {
                case "NEUL_DEPT_MST": CreateNeulDeptMstView(); break;
                case "NEUL_EMP_MST": CreateNeulEmpMst(); break;
                case "NEUL_WARD_MST": CreateNeulWardMst(); break;
                case "NEUL_ROOM_MST": CreateNeulRoomMst(); break;
                case "NEUL_BED_MST": CreateNeulBedMst(); break;
                case "NEUL_ORD_WM_MST": CreateNeulOrdWmMst(); break;
                case "NEUL_ORD_KM_MST": CreateNeulOrdKmMst(); break;
                case "NEUL_VITAL_MST": CreateNeulVitalMst(); break;
                case "NEUL_DIS_WM_MST": CreateNeulDisWmMst(); break;
                case "NEUL_DIS_KM_MST": CreateNeulDisKmMst(); break;
                case "NEUL_USAG_MST": CreateNeulUsagMst(); break;
                case "NEUL_LAB_MST": CreateNeulLabMst(); break;
                case "NEUL_PTNT_INF": CreateNeulPtntInf(); break;
                case "NEUL_ADM_INF": CreateNeulAdmInf(); break;
                case "NEUL_VITAL_INF": CreateNeulVitalInf(); break;
                case "NEUL_ASMT_INF": CreateNeulAsmtInf(); break;
                case "NEUL_IMGTST_INF": CreateNeulImgtstInf(); break;
                case "NEUL_MEAL_INF": CreateNeulMealInf(); break;
                case "NEUL_IO_INF": CreateNeulIoInf(); break;
                case "NEUL_BLSG_INF": CreateNeulBlsgInf(); break;
                case "NEUL_BDSR_INF": CreateNeulBdsrInf(); break;
                case "NEUL_FALL_MFS_INF": CreateNeulFallMfsInf(); break;
                case "NEUL_PAIN_INF": CreateNeulPainInf(); break;
                case "NEUL_DETH_INF": CreateNeulDethInf(); break;
                case "NEUL_CARE_INF": CreateNeulCareInf(); break;
            }
        }

        /// <summary>
        /// Returns false without touching the view when it is current; otherwise drops it, rebuilds
        /// it and returns true. This holds even when the name has no case below and only the drop
        /// takes effect.
        /// </summary>
        public bool CreateAndUpdate(string viewName, ViewVersion currVersion, ViewVersion prevVersion)
        {
            // Skip when this builder is older than the stored version, or when the versions are
            // equal and the sub-versions compare equal ordinally, with null read as "". If
            // prevVersion is null, both comparisons are false and the view is rebuilt. For
            // example, with _lastVersion 5 and a previous version 5 of sub-version "a", a current
            // sub-version "b" rebuilds, while a previous version 6 skips.
            if (_lastVersion < prevVersion?.Version)
            {
                return false;
            }
            else if (_lastVersion == prevVersion?.Version && string.CompareOrdinal(currVersion.SubVersion ?? "", prevVersion?.SubVersion ?? "") == 0)
            {
                return false;
            }

            // Dropping before dispatch lets each builder issue a plain CREATE VIEW.
            DropView(viewName);

            switch (viewName)
            {
                case "NEUL_DIS_WM_INF": CreateUpdateNeulDisWmInf(viewName); break;
                case "NEUL_DIS_KM_INF": CreateUpdateNeulDisKmInf(viewName); break;
                case "NEUL_SYMP_INF": CreateUpdateNeulSympInf(viewName); break;
                case "NEUL_ORD_WM_INF": CreateUpdateNeulOrdWmInf(viewName); break;
                case "NEUL_ORD_KM_INF": CreateUpdateNeulOrdKmInf(viewName); break;
                case "NEUL_LAB_INF": CreateUpdateNeulLabInf(viewName); break;
            }
            return true;
        }
    }
}
