/*
 * Gives typed read and write access to settings rows in the baselist table, plus a raw row query
 * over that table. Each nested class groups the settings under one or more gubun keys and exposes
 * static properties that call clsBaseList on every get and set, so no value is cached here. Most
 * flags are kept as a row that is present or absent, some as a "1"/"0" text value, some as plain
 * text in bl_myung, some as JSON read from bl_etc1, and two passwords go through GetEncData.
 * GardeNix.GetKey reads its stored key first and calls the remote service only when that key is
 * blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ConvenientLib.APIs;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Console = System.Console;

namespace lanviNix
{
    /// <summary>
    /// Holds only static members and nested setting classes, so the empty public constructor is
    /// never needed to reach any setting.
    /// </summary>
    public class BaseListData
    {
        public BaseListData()
        {
        }

        /// <summary>
        /// Runs GetList with the same arguments and keeps the first row. The query has no ORDER BY
        /// unless whereQuery adds one, so when several rows match, which one comes first depends on
        /// the database.
        /// </summary>
        public static BaseListModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                // With no matching rows the caller gets default(BaseListModel) instead of an
                // exception and must check for it.
                return default(BaseListModel);
            }
        }

        /// <summary>
        /// Reads baselist rows and wraps each DataRow in a BaseListModel. An empty result gives an
        /// empty list, never null.
        /// </summary>
        public static List<BaseListModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<BaseListModel>();

            // fromQuery goes in as the column list, so the default "*" returns every column. A
            // narrower list must still contain every column that the BaseListModel constructor
            // reads.
            string query = string.Format(@"
SELECT {0} FROM baselist
WHERE 1 = 1 ", fromQuery);

            // whereQuery is appended as written right after "WHERE 1 = 1 ", so it has to start
            // with a connector. For example, "AND bl_gubun = '약국'" gives "... WHERE 1 = 1 AND
            // bl_gubun = '약국'".
            if (whereQuery != null)
                query += whereQuery;

            // Connection and database directory come from the shared modCommon state, so these
            // must be set before any setting is read.
            var ds = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

            if (ds.Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Rows)
                {
                    list.Add(new BaseListModel(dr));
                }
            }

            // The table is disposed only after every row has been turned into a model. Moving this
            // before the loop would leave nothing to read.
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// Base for most nested setting classes; its protected helpers hold the shared encodings.
        /// DUR, 환자특정정보 and 식이표시 do not derive from it and call clsBaseList directly.
        /// </summary>
        public abstract class SettingBase
        {
            protected SettingBase()
            {
            }

            /// <summary>
            /// Stores a flag as the presence of the (gubun, code) row: true calls Replace and false
            /// calls Delete. Getters built on this read the flag back through clsBaseList.Exists.
            /// </summary>
            protected static void SetBool(string gubun, string code, bool value)
            {
                if (value)
                {
                    clsBaseList.Replace(gubun, code);
                }
                else
                {
                    clsBaseList.Delete(gubun, code);
                }
            }

            /// <summary>
            /// Null, empty or whitespace-only text deletes the row, so the setting cannot be saved
            /// as blank. Other text is trimmed before it is stored, so "  75x50 " is saved as
            /// "75x50".
            /// </summary>
            protected static void SetString(string gubun, string code, string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    clsBaseList.Delete(gubun, code);
                }
                else
                {
                    clsBaseList.Replace(gubun, code, value?.Trim());
                }
            }

            /// <summary>
            /// Reads bl_myung without trimming. Values written through SetString are already
            /// trimmed.
            /// </summary>
            protected static string GetString(string gubun, string code)
            {
                return clsBaseList.Seeks(gubun, code, "bl_myung");
            }
        }

        /// <summary>
        /// 외래접수
        /// </summary>
        public class 접수실 : SettingBase
        {
            /// <summary>
            /// Plain static field kept only in memory. It starts false in each process and is never
            /// written to baselist.
            /// </summary>
            public static bool QR코드연동사용;

            /// <summary>
            /// QR을 이용한 접수 사용 여부입니다.
            /// </summary>
            public static bool QR사용여부
            {
                // Same presence encoding as every SetBool flag: writing false removes the row, so
                // absent and false cannot be told apart.
                get { return clsBaseList.Exists("접수실", "QR사용여부"); }
                set { SetBool("접수실", "QR사용여부", value); }
            }

            /// <summary>
            /// 선택진료실을 환자원장에서 고를 건지를 결정합니다.
            /// </summary>
            public static bool QR선택진료실
            {
                get { return clsBaseList.Exists("접수실", "QR선택진료실"); }
                set { SetBool("접수실", "QR선택진료실", value); }
            }
        }

        /// <summary>
        /// 외래진료
        /// </summary>
        public class 진료실 : SettingBase
        {
            /// <summary>
            /// The code string repeats the property name. Renaming the string, not the property, is
            /// what orphans rows already saved at a site.
            /// </summary>
            public static bool 외래완료내원사유표시안함
            {
                get { return clsBaseList.Exists("진료실", "외래완료내원사유표시안함"); }
                set { SetBool("진료실", "외래완료내원사유표시안함", value); }
            }

            public static bool 과거력스프레드
            {
                get { return clsBaseList.Exists("진료실", "과거력스프레드"); }
                set { SetBool("진료실", "과거력스프레드", value); }
            }
        }

        /// <summary>
        /// 약국
        /// </summary>
        public class 약국 : SettingBase
        {
            /// <summary>
            /// 코드명: 약국 { "bl_gubun", "PrintShowOnlyHosName" }
            /// </summary>
            public static bool PrintShowOnlyHosName
            {
                get { return clsBaseList.Exists("약국", "PrintShowOnlyHosName"); }
                set { SetBool("약국", "PrintShowOnlyHosName", value); }
            }
        }

        /// <summary>
        /// 바코드
        /// </summary>
        public class 바코드 : SettingBase
        {
            /// <summary>
            /// 60x40 / 75x50 / 80x60
            /// </summary>
            public static string 환자바코드CustomSize
            {
                get
                {
                    // An unset or empty value falls back to "60x40", so readers always get a size
                    // string.
                    var value = GetString("바코드", "환자바코드CustomSize");
                    if (string.IsNullOrEmpty(value))
                    {
                        // The fallback is never written back, so the row stays absent until a
                        // setter call stores a value.
                        value = "60x40";
                    }

                    return value;
                }
                set { SetString("바코드", "환자바코드CustomSize", value); }
            }
        }

        /// <summary>
        /// 검사실
        /// </summary>
        public class 검사실 : SettingBase
        {
            /// <summary>
            /// 중계서버 전송본에 생년월일 추가
            /// </summary>
            public static bool OutlabSendBirthday
            {
                // Stored under gubun "위탁검사연동" and code "업로드생년월일추가", not under "검사실" or the
                // property name, so a search by either of those will not find this row.
                get { return clsBaseList.Exists("위탁검사연동", "업로드생년월일추가"); }
                set { SetBool("위탁검사연동", "업로드생년월일추가", value); }
            }
        }

        /// <summary>
        /// 병동
        /// </summary>
        public class 병동 : SettingBase
        {
            /// <summary>
            /// Every 병동 flag below uses the same presence pattern under gubun "병동", with the code
            /// equal to the property name.
            /// </summary>
            public static bool 주사바코드계산식오더동일출력
            {
                get { return clsBaseList.Exists("병동", "주사바코드계산식오더동일출력"); }
                set { SetBool("병동", "주사바코드계산식오더동일출력", value); }
            }

            public static bool 투약바코드지참약포함
            {
                get { return clsBaseList.Exists("병동", "투약바코드지참약포함"); }
                set { SetBool("병동", "투약바코드지참약포함", value); }
            }

            public static bool 과거력최초작성일시표시안함
            {
                get { return clsBaseList.Exists("병동", "과거력최초작성일시표시안함"); }
                set { SetBool("병동", "과거력최초작성일시표시안함", value); }
            }

            public static bool 상병출력여부
            {
                get { return clsBaseList.Exists("병동", "상병출력여부"); }
                set { SetBool("병동", "상병출력여부", value); }
            }

            public static bool IOSheet수분섭취량포함안함
            {
                get { return clsBaseList.Exists("병동", "IOSheet수분섭취량포함안함"); }
                set { SetBool("병동", "IOSheet수분섭취량포함안함", value); }
            }

            public static bool Dietcc추가
            {
                get { return clsBaseList.Exists("병동", "Dietcc추가"); }
                set { SetBool("병동", "Dietcc추가", value); }
            }

            /// <summary>
            /// 기록지 출력에서 입원처방전 insert 여부
            /// </summary>
            public static bool 입원처방전출력여부
            {
                get { return clsBaseList.Exists("병동", "입원처방전출력여부"); }
                set { SetBool("병동", "입원처방전출력여부", value); }
            }

            public static bool Diet종류추가
            {
                get { return clsBaseList.Exists("병동", "Diet종류추가"); }
                set { SetBool("병동", "Diet종류추가", value); }
            }

            public static bool 복약안내문에지참약추가
            {
                get { return clsBaseList.Exists("병동", "복약안내문에지참약추가"); }
                set { SetBool("병동", "복약안내문에지참약추가", value); }
            }

            public static bool 투약바코드생년월일제외
            {
                get { return clsBaseList.Exists("병동", "투약바코드생년월일제외"); }
                set { SetBool("병동", "투약바코드생년월일제외", value); }
            }
        }

        /// <summary>
        /// 물리치료실
        /// </summary>
        public class 물리치료실 : SettingBase
        {
            /// <summary>
            /// 지시오더 종류 없이 치료종류 선택 시 저장 가능
            /// </summary>
            public static bool 지시오더종류없이저장가능
            {
                // Presence flag. Deleting the row by hand has the same effect as setting it false.
                get { return clsBaseList.Exists("물리치료실", "지시오더종류없이저장가능"); }
                set { SetBool("물리치료실", "지시오더종류없이저장가능", value); }
            }
        }

        public class 출력 : SettingBase
        {
            /// <summary>
            /// 입원환자에게 주사 검체 등을 위한 접수지 출력 시 시간 표시 안 함.
            /// 적용화면: FormStation, FormStationPositive
            /// </summary>
            public static bool DocOdrSheet시간표시안함
            {
                // Stored under gubun "출력", which matches this class name.
                get { return clsBaseList.Exists("출력", "DocOdrSheet시간표시안함"); }
                set { SetBool("출력", "DocOdrSheet시간표시안함", value); }
            }
        }
        public class 첩약 : SettingBase
        {
            /// <summary>
            /// 자보 청구 기능을 사용하는지 여부.
            /// 2020.05.11 기준 보험회계분할 당시 판단하고 작업하느라 코드 빠짐. 센터에도 올라와있지 않음. 필요해지기 전까지 DB만 코드 붙여두는 방식으로 구현.
            /// 적용화면: FormPrescribe
            /// </summary>
            public static bool 자보청구사용
            {
                // Each 첩약 flag is independent, and turning one off deletes only its own row.
                get { return clsBaseList.Exists("첩약", "자보청구사용"); }
                set { SetBool("첩약", "자보청구사용", value); }
            }
            /// <summary>
            /// 청구시 병동코드를 사용하는지 환자원장코드를 사용하는지
            /// </summary>
            public static bool 병동코드사용
            {
                get { return clsBaseList.Exists("첩약", "병동코드사용"); }
                set { SetBool("첩약", "병동코드사용", value); }
            }

            /// <summary>
            /// 2020.12.07 탕전료 프로그램 작업
            /// 자동차보험 다른 약 첩약 여부
            /// </summary>
            public static bool 자보탕전료사용
            {
                get { return clsBaseList.Exists("첩약", "자보탕전료사용"); }
                set { SetBool("첩약", "자보탕전료사용", value); }
            }
        }
        public class 정신과 : SettingBase
        {
            public static List<CodeNameModel> StatSearchCodeNames
            {
                // Reads JSON from bl_etc1 and deserializes it into a list. Empty text gives null,
                // not an empty list, so callers must check for null before iterating.
                get { return (List<CodeNameModel>) JsonConvert.DeserializeObject(clsBaseList.Seeks("정신과", "StatSearchCodeNames", "bl_etc1"), typeof(List<CodeNameModel>)); }
                set
                {
                    // Setting null serializes to "null", which the getter turns back into null.
                    var data = JsonConvert.SerializeObject(value);
                    // bl_myung is passed as empty and the JSON goes in the next argument, which is
                    // the column the getter reads as bl_etc1.
                    clsBaseList.Replace("정신과", "StatSearchCodeNames", "", data);
                }
            }
        }
        public class 입원수납 : SettingBase
        {
            /// <summary>
            /// 입원수납 - 선납금 - 체크X - 금액 0원 - 미수금 증가 해결책
            /// </summary>
            public static bool 선납금자동체크X
            {
                // Presence flag under gubun "입원수납".
                get { return clsBaseList.Exists("입원수납", "선납금자동체크X"); }
                set { SetBool("입원수납", "선납금자동체크X", value); }
            }

            public static bool 본인부담0저장
            {
                get { return clsBaseList.Exists("입원수납", "본인부담0저장"); }
                set { SetBool("입원수납", "본인부담0저장", value); }
            }
        }
        public class KHealth : SettingBase
        {
            public static bool 사용여부
            {
                // The expression-bodied form behaves the same as the block getters elsewhere. The
                // gubun here is "K-Health", with a hyphen, unlike the class name.
                get => clsBaseList.Exists("K-Health", "사용여부");
                set => SetBool("K-Health", "사용여부", value);
            }
            /// <summary>
            /// 2024.06 사용자 - 개인정보동의서 마지막 수정일시를 확인 후 이전 일자의 개인정보동의서를 가진 환자에 대해 재동의서 출력 후 등록.
            /// </summary>
            public static bool 개인정보재동의
            {
                get => clsBaseList.Exists("K-Health", "개인정보재동의");
                set => SetBool("K-Health", "개인정보재동의", value);
            }
        }

        public class 검안실 : SettingBase
        {
            public static string 안경처방전참고사항
            {
                // Free text read from bl_myung. Saving blank text deletes the row, so an unset
                // note and a cleared note read back the same way.
                get => GetString("검안실", "안경처방전참고사항");
                set => SetString("검안실", "안경처방전참고사항", value);
            }
            public static string 검사결과출력참고사항
            {
                get => GetString("검안실", "검사결과출력참고사항");
                set => SetString("검안실", "검사결과출력참고사항", value);
            }
        }

        public class 처방바코드 : SettingBase
        {
            /// <summary>
            /// 처방바코드 설정을 저장합니다.
            /// </summary>
            /// <param name="customSettings"></param>
            public static void SaveSettings(BarcodeCustomSettings customSettings)
            {
                // Settings are saved as JSON, one row per barcode type. The code is the enum
                // member name from BarcodeType.ToString(), so renaming an enum member leaves its
                // saved row unreachable.
                var data = JsonConvert.SerializeObject(customSettings);
                // Uses Replace2 with an empty bl_myung and passes the JSON in the slot that
                // GetSettings reads back from bl_etc1.
                clsBaseList.Replace2("처방바코드", customSettings.BarcodeType.ToString(), "", data);
            }

            /// <summary>
            /// 처방바코드 설정을 불러옵니다.
            /// </summary>
            /// <param name="barcodeType"></param>
            /// <returns></returns>
            public static BarcodeCustomSettings GetSettings(BarcodeType barcodeType)
            {
                // Looks up the row by the same enum-name code that SaveSettings writes.
                var data = clsBaseList.Seeks("처방바코드", barcodeType.ToString(), "bl_etc1");
                if (string.IsNullOrWhiteSpace(data) == false)
                {
                    // Text that deserializes to null, such as "null", falls through to the default
                    // below instead of returning null.
                    var obj = JsonConvert.DeserializeObject<BarcodeCustomSettings>(data);
                    if (obj != null)
                    {
                        return obj;
                    }
                }

                // When nothing usable is stored, returns fresh settings with only BarcodeType
                // filled in, so callers always get an object of the requested type.
                return new BarcodeCustomSettings() { BarcodeType = barcodeType };
            }
        }

        #region 2020.06.08 migration 실수로 다시 생성함

        public class 계산 : SettingBase
        {
            /// <summary>
            /// 점검표작성 후 자격정보가 변경됐을 때 설정에 따라 기준을 다르게 둘 수 있음.
            /// 2020.06.04 undo migration해서 다시 생성
            /// </summary>
            public static bool 점검표작성기준
            {
                // Presence flag under gubun "계산".
                get { return clsBaseList.Exists("계산", "점검표작성기준"); }
                set { SetBool("계산", "점검표작성기준", value); }
            }

            /// <summary>
            /// 공단청구/건보청구/자보청구 - 자동차보험 청구시 첩약 금액계산 오류 제외되는 문제 있어 설정 넣음
            ///  - 콤보박스로 넣으려 했으나 환자정보 중 청구방법으로 처방료에서 판단하기 때문에 버튼으로 출력/설정 둠
            ///  - mod/econ.bas/Bill_Data_AUTOview/Econ_Customized(Econ 성형)/Econ_Froud(Econ 사기)
            ///  - mod/InsCalc.bas/Calc_Benefit
            /// </summary>
            public static bool 자보첩약오류제외
            {
                get { return clsBaseList.Exists("계산", "자보첩약오류제외"); }
                set { SetBool("계산", "자보첩약오류제외", value); }
            }

            /// <summary>
            /// 외래 치매선별(A11501) 검사 완료하고 난 뒤 그 행위를 시행한 환자에게만 1년에 1번 + 하도록. 
            /// 치매선별 검사를 처방 후 취소한 건에 대해서는 체크하지 않도록.
            /// </summary>
            public static bool 외래치매검사1년
            {
                get { return clsBaseList.Exists("계산", "외래치매검사1년"); }
                set { SetBool("계산", "외래치매검사1년", value); }
            }

            /// <summary>
            /// 외래 15/100일 경우 자동 검사료산정x-수기료100으로 산정할건지check
            /// </summary>
            public static bool 수기료산정안함_100
            {
                get { return clsBaseList.Exists("계산", "수기료산정안함_100"); }
                set { SetBool("계산", "수기료산정안함_100", value); }
            }
        }

        public class 연동관련 : SettingBase
        {
            public static bool 한방추나요법
            {
                // Unlike SetBool flags, false is stored as "0" instead of deleting the row. The
                // getter treats a missing row, "0" and any other text as false, and only an exact
                // "1" as true.
                get { return clsBaseList.Seeks("심평원연동", "한방추나요법", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "한방추나요법", value ? "1" : "0"); }
            }

            public static bool 일차의료만성질환
            {
                get { return clsBaseList.Seeks("심평원연동", "일차의료만성질환", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "일차의료만성질환", value ? "1" : "0"); }
            }

            /// <summary>
            /// 심평원심사내역 테스트 모드 체크박스
            /// 적용화면: subRcvBill(외래청구 > 공단청구 > 심평원심사내역)
            /// </summary>
            public static bool 테스트
            {
                get { return clsBaseList.Seeks("심평원연동", "테스트", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "테스트", value ? "1" : "0"); }
            }
            /// <summary>
            /// 자동차보험 사용여부
            /// </summary>
            public static bool 자동차보험
            {
                get { return clsBaseList.Seeks("심평원연동", "자동차보험", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "자동차보험", value ? "1" : "0"); }
            }

            /// <summary>
            /// 출생통보 연동 체크박스
            /// </summary>
            public static bool 출생통보연동
            {
                get { return clsBaseList.Seeks("심평원연동", "출생통보연동", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "출생통보연동", value ? "1" : "0"); }
            }
            /// <summary>
            /// 건보첩약 탕전구분(청구 청산)
            /// </summary>
            public static string 건보첩약탕전구분
            {
                // Raw bl_myung text with no trimming or blank check. Blank text is stored as is
                // rather than deleting the row.
                get { return clsBaseList.Seeks("심평원연동", "건보첩약탕전구분", "bl_myung"); }
                set { clsBaseList.Replace("심평원연동", "건보첩약탕전구분", value); }
            }
            /// <summary>
            /// 건보 첩약 가입 기간
            /// </summary>
            public static int 건보첩약사용기간
            {
                // Conversion.Val parses the leading numeric part, and Math.Round then rounds half
                // to even. For example, "12" gives 12, "3.5" gives 4 and "2.5" gives 2. The
                // checked cast throws OverflowException when the stored number is outside the int
                // range.
                get { return checked((int)Math.Round(Conversion.Val(clsBaseList.Seeks("심평원연동", "건보첩약사용기간", "bl_myung")))); }
                // Stored as the decimal text of the integer, which the getter parses back
                // unchanged.
                set { clsBaseList.Replace("심평원연동", "건보첩약사용기간", Conversions.ToString(value)); }
            }
            /// <summary>
            /// 심평원연동에 진료의뢰회송시범사업 세팅할 수 있도록 하여
            /// 2021년 1월부터 그 세팅값에 따라 청구방법이 달라지도록 하기 위해 작업.
            /// </summary>
            public static bool 진료의뢰회송시범사업
            {
                // Same "1"/"0" encoding as the other 심평원연동 flags above.
                get { return clsBaseList.Seeks("심평원연동", "진료의뢰회송시범사업", "bl_myung") == "1"; }
                set { clsBaseList.Replace("심평원연동", "진료의뢰회송시범사업", value ? "1" : "0"); }
            }
        }

        public class DUR
        {
            /// <summary>
            /// DUR신고 출생신고설정
            /// </summary>
            public static bool 출생신고
            {
                // Not derived from SettingBase; uses the "1"/"0" encoding directly under gubun
                // "DUR".
                get { return clsBaseList.Seeks("DUR", "출생신고", "bl_myung") == "1"; }
                set { clsBaseList.Replace("DUR", "출생신고", value ? "1" : "0"); }
            }
        }

        public class 환자특정정보
        {
            public static bool 현재입원일자기준
            {
                // "1"/"0" encoding. A missing row reads as false.
                get { return clsBaseList.Seeks("환자특정정보", "현재입원일자기준", "bl_myung") == "1"; }
                set { clsBaseList.Replace("환자특정정보", "현재입원일자기준", value ? "1" : "0"); }
            }
        }

        public class 식이표시
        {
            /// <summary>
            /// 처방전(FormDocOrderItemPopup2.Designer.cs > FormDocOrderItemPopup2.cs)
            /// </summary>
            public static bool 마지막식이자동입력
            {
                // Same "1"/"0" encoding under gubun "식이표시".
                get { return clsBaseList.Seeks("식이표시", "마지막식이자동입력", "bl_myung") == "1"; }
                set { clsBaseList.Replace("식이표시", "마지막식이자동입력", value ? "1" : "0"); }
            }
        }

        public class 신장계혈압계연동 : SettingBase
        {
            public static bool 사용
            {
                // This class mixes encodings: 사용 is "1"/"0", while the other properties pass raw
                // text straight to Replace with no trimming or deletion.
                get { return clsBaseList.Seeks("신장계혈압계연동", "사용", "bl_myung") == "1"; }
                set { clsBaseList.Replace("신장계혈압계연동", "사용", value ? "1" : "0"); }
            }

            public static string 연동업체
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "연동업체", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "연동업체", value); }
            }

            public static string 혈압1
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "혈압1", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "혈압1", value); }
            }

            public static string 혈압2
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "혈압2", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "혈압2", value); }
            }

            public static string 맥박
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "맥박", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "맥박", value); }
            }

            public static string 신장
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "신장", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "신장", value); }
            }

            public static string 체중
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "체중", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "체중", value); }
            }

            public static string BMI
            {
                get { return clsBaseList.Seeks("신장계혈압계연동", "BMI", "bl_myung"); }
                set { clsBaseList.Replace("신장계혈압계연동", "BMI", value); }
            }
        }
        public class 청구 : SettingBase
        {
            public static bool 테스트
            {
                // Stored under gubun "청구" as a presence flag, separate from 연동관련.테스트, which uses
                // "1"/"0" under "심평원연동".
                get { return clsBaseList.Exists("청구", "테스트"); }
                set { SetBool("청구", "테스트", value); }
            }
        }

        public class 장기요양점검표 : SettingBase
        {
            public static bool HbA1c처방일자
            {
                // The two HbA1c flags are separate rows, so both can be set at the same time.
                get { return clsBaseList.Exists("장기요양점검표", "HbA1c처방일자"); }
                set { SetBool("장기요양점검표", "HbA1c처방일자", value); }
            }

            public static bool HbA1c채혈일자
            {
                get { return clsBaseList.Exists("장기요양점검표", "HbA1c채혈일자"); }
                set { SetBool("장기요양점검표", "HbA1c채혈일자", value); }
            }
        }

        /// <summary>
        /// 2023.04 진료정보교류사업 설정
        /// </summary>
        public class 진료정보교류사업 : SettingBase
        {
            public static bool 상종구조전환사업참여
            {
                // Presence flag under gubun "진료정보교류사업".
                get { return clsBaseList.Exists("진료정보교류사업", "상종구조전환사업참여"); }
                set { SetBool("진료정보교류사업", "상종구조전환사업참여", value); }
            }
        }

        public class 산재API연동 : SettingBase
        {
            public static bool 사용
            {
                // 사용 and 테스트여부 are presence flags, while 핀코드 and 인증키 below are plain text.
                get => clsBaseList.Exists("산재API연동", "사용");
                set => SetBool("산재API연동", "사용", value);
            }
            public static bool 테스트여부
            {
                get => clsBaseList.Exists("산재API연동", "테스트여부");
                set => SetBool("산재API연동", "테스트여부", value);
            }
            public static string 핀코드
            {
                // These text settings bypass SetString, so blank values are written rather than
                // deleted, and nothing is trimmed.
                get => clsBaseList.Seeks("산재API연동", "핀코드");
                set => clsBaseList.Replace("산재API연동", "핀코드", value);
            }
            public static string 인증키
            {
                get => clsBaseList.Seeks("산재API연동", "인증키");
                set => clsBaseList.Replace("산재API연동", "인증키", value);
            }
        }

        public class SocketDaemon : SettingBase
        {
            /// <summary>
            /// The password and ID live under "SocketIO", while the daemon computer lives under
            /// "socketDaemon". The two gubun values differ in case and wording.
            /// </summary>
            const string IO_GUBUN = "SocketIO";
            const string DAEMON_GUBUN = "socketDaemon";
            const string COMPUTER_CODE = "computer";

            public static string Computer
            {
                // Trimmed on read, but the setter stores the value untrimmed.
                get { return clsBaseList.Seeks(DAEMON_GUBUN, COMPUTER_CODE)?.Trim(); }
                set
                {
                    // Only null or empty deletes the row. Whitespace-only text is stored, unlike
                    // SetString, and reads back as "" after trimming.
                    if (string.IsNullOrEmpty(value))
                    {
                        clsBaseList.Delete(DAEMON_GUBUN, COMPUTER_CODE);
                    }
                    else
                    {
                        clsBaseList.Replace(DAEMON_GUBUN, COMPUTER_CODE, value);
                    }
                }
            }

            public static string ID
            {
                // Same pattern as Computer: the value is read from bl_myung and trimmed, while the
                // setter stores it as given.
                get { return clsBaseList.Seeks(IO_GUBUN, "ID", "bl_myung")?.Trim(); }
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        clsBaseList.Delete(IO_GUBUN, "ID");
                    }
                    else
                    {
                        clsBaseList.Replace(IO_GUBUN, "ID", value);
                    }
                }
            }

            public static string PW
            {
                // The password is stored encrypted in `bl_encdata` and read back through
                // `GetEncData`.
                get { return clsBaseList.GetEncData(IO_GUBUN, "PW"); }
                set
                {
                    // Clearing removes the row. Any other value goes through Replace2 in the last
                    // argument position, which GetEncData reads.
                    if (string.IsNullOrEmpty(value))
                    {
                        clsBaseList.Delete(IO_GUBUN, "PW");
                    }
                    else
                    {
                        clsBaseList.Replace2(IO_GUBUN, "PW", "", "", "", "", "", "", value);
                    }
                }
            }
        }

        public class As권한 : SettingBase
        {
            /// <summary>
            /// Stored under gubun "UseClick", not the class name.
            /// </summary>
            const string GUBUN = "UseClick";
            public static bool NotUse
            {
                get { return clsBaseList.Exists(GUBUN, "NotUse"); }
                set { SetBool(GUBUN, "NotUse", value); }
            }
        }

        public class 검진실 : SettingBase
        {
            const string GUBUN = "검진실";
            public static string 포털아이디
            {
                get { return clsBaseList.Seeks(GUBUN, "포털아이디"); }
                // Replace2 with only a value overwrites the ID text, and the getter reads it back
                // from the default column of Seeks.
                set { clsBaseList.Replace2(GUBUN, "포털아이디", value); }
            }
            public static string 포털비밀번호
            {
                // Stored encrypted like `SocketDaemon.PW`. The ID next to it is stored as plain
                // text through `Replace2`.
                get { return clsBaseList.GetEncData(GUBUN, "포털비밀번호"); }
                set { clsBaseList.Replace2(GUBUN, "포털비밀번호", "", "", "", "", "", "", value); }
            }
        }

        public class 약수가등록 : SettingBase
        {
            /// <summary>
            /// 설정에 따라 급여 100%인 약수가를 '보험100'으로 기본 입력
            /// </summary>
            public static bool 보험100
            {
                // Presence flag under gubun "약수가등록".
                get => clsBaseList.Exists("약수가등록", "보험100");
                set => SetBool("약수가등록", "보험100", value);
            }
        }

        public class 타사데이터변환 : SettingBase
        {
            public static bool 타사DUR종료
            {
                // Presence flag under gubun "타사데이터변환".
                get => clsBaseList.Exists("타사데이터변환", "타사DUR종료");
                set => SetBool("타사데이터변환", "타사DUR종료", value);
            }
        }

        public class InnoDB사용 : SettingBase
        {
            public static bool InnoDB사용여부
            {
                // Stored under gubun "InnoDB사용".
                get => clsBaseList.Exists("InnoDB사용", "InnoDB사용여부");
                set => SetBool("InnoDB사용", "InnoDB사용여부", value);
            }

            public static bool InnoDB변환완료
            {
                // Stored under its own gubun "InnoDB변환완료", so it does not share a gubun with
                // InnoDB사용여부.
                get => clsBaseList.Exists("InnoDB변환완료", "InnoDB변환완료");
                set => SetBool("InnoDB변환완료", "InnoDB변환완료", value);
            }
        }
        public class 정신과협진조제료 : SettingBase
        {
            public static bool 산정안함
            {
                // Presence flag, while 산정시점 below is text under the same gubun.
                get => clsBaseList.Exists("정신과협진조제료", "산정안함");
                set => SetBool("정신과협진조제료", "산정안함", value);
            }

            public static string 산정시점
            {
                get => clsBaseList.Seeks("정신과협진조제료", "산정시점", "bl_myung");
                // Replace2 writes the value as given, so a blank timing is stored rather than
                // deleted. The getter reads it from bl_myung.
                set => clsBaseList.Replace2("정신과협진조제료", "산정시점", value);
            }
        }

        public class GardeNix : SettingBase
        {
            /// <summary>
            /// GetKey builds its request address from BASE_API_URL.
            /// </summary>
            public const string BASE_URL = "https://keyservice.example";
            public const string BASE_API_URL = "https://keyservice.example/api";

            public static string Key
            {
                get => clsBaseList.Seeks("GardeNix", "Key", "bl_myung");
                // The cached service key lives in `bl_myung` of the ("GardeNix", "Key") row.
                // `GetKey` reads this property first and fills it on success.
                set => clsBaseList.Replace2("GardeNix", "Key", value);
            }

            /// <summary>
            /// Request body for key issuance. The JsonProperty names set the lowercase field names
            /// that are sent.
            /// </summary>
            public class UserKeyRequest
            {
                private string _Username;
                private string _Keypass;

                [JsonProperty("username")]
                public string Username { get => _Username; set => _Username = value; }

                [JsonProperty("keypass")]
                public string Keypass { get => _Keypass; set => _Keypass = value; }
            }

            /// <summary>
            /// Response body. Only the "key" field is mapped, and other fields are ignored.
            /// </summary>
            public class UserKeyResponse
            {
                private string _Key;

                [JsonProperty("key")]
                public string Key { get => _Key; set => _Key = value; }
            }

            /// <summary>
            /// Returns the stored key when one exists. Otherwise it requests one, stores it on
            /// success and returns it. Errors are only written to the console, so callers get the
            /// original blank value back on failure and must check for it.
            /// </summary>
            public static async System.Threading.Tasks.Task<string> GetKey()
            {
                var key = Key;
                // A stored key that is not blank skips the network call completely.
                if (string.IsNullOrWhiteSpace(key) == false)
                {
                    return key;
                }

                // GardeNix Open API 호출을 위한 Key 발급
                try
                {
                    // Username comes from modCommon.WKSREC[1], so that entry must be filled before
                    // this runs.
                    var result = await RestfulAPI.PostAsync<UserKeyResponse>($"{ BASE_API_URL }/user-keys", new UserKeyRequest()
                    {
                        Username = modCommon.WKSREC[1].Yoyangno,
                        Keypass = "<KEYPASS>",
                    });

                    // A null response or a blank key leaves both the stored Key and the returned
                    // value unchanged.
                    if (string.IsNullOrWhiteSpace(result?.Key) == false)
                    {
                        key = result.Key;
                        // Writing Key saves the new key, so later calls return it without a
                        // request.
                        Key = key;
                    }
                }
                catch (System.Net.Http.HttpRequestException ex)
                {
                    // The HTTP error is logged and not rethrown, and control continues to the
                    // return below.
                    Console.WriteLine("HTTP Request Error: " + ex.Message);
                }
                catch (Exception ex)
                {
                    // This broader catch comes after the HttpRequestException handler, so it only
                    // sees the other exceptions.
                    Console.WriteLine("Error: " + ex.Message);
                }

                // Either the newly issued key or the blank value read at the start.
                return key;
            }
        }
        #endregion
    }
}
