/*
 * Converts one database row at a time into the calculation structures of
 * cspCalculateStructure.clsCalculateStructure, with one static reader per record kind keyed by the
 * column prefixes su_, ya_, ij_, ys_ and jk_. Each reader creates a structure, calls its
 * Initialize method, then copies columns one by one: text columns are concatenated with an empty
 * string so DBNull or null becomes "", then trimmed, and some also go through GetStr from
 * modCommon, while numeric columns go through Visual Basic runtime conversions. Some readers then
 * normalize codes, collapsing flag columns to "1" or "0" and category codes outside a fixed set to
 * "0". The ys_ and jk_ columns each feed two readers, ysReadFromDr and hysReadFromDr, and
 * jkReadFromDr and hjkReadFromDr, which fill different structures and differ in which columns they
 * read and how they treat them. The class keeps no state of its own, and the row passed in must
 * contain every column the chosen reader names.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    /// <summary>
    /// Holds only static readers, so it is used without an instance; each reader follows the same
    /// order of create, Initialize, copy and return, with a normalization step only in some of
    /// them.
    /// </summary>
    public class clsStructure
    {
        /// <summary>
        /// Builds a fee-code structure from a row with su_ columns. Text columns become trimmed
        /// strings, with DBNull read as "". After the copy, the flags lDrg, wDrg, ER, jaboNot,
        /// Quality and Np are forced to "1" or "0", and Drg is forced to "0" when it has no numeric
        /// value.
        /// </summary>
        public static cspCalculateStructure.clsCalculateStructure.sugaStructure suReadFromDr(DataRow dR)
        {
            cspCalculateStructure.clsCalculateStructure.sugaStructure suR = new cspCalculateStructure.clsCalculateStructure.sugaStructure();

            // 구조체 초기화
            suR.Initialize();

            // 수가 관련
            suR.Code = Strings.Trim(dR["su_code"] + "");                // 수가코드
            // Ymd is stored as the trimmed text; no date parsing or validation happens here.
            suR.Ymd = Strings.Trim(dR["su_ymd"] + "");                  // 수가적용일자
            suR.Bunryu = Strings.Trim(dR["su_bunryu"] + "");            // 보험분류
            // korMyung and engMyung, like Sanmyung below, get a further pass through GetStr after
            // trimming; the other text columns in this reader are kept as the trimmed string.
            suR.korMyung = GetStr(Strings.Trim(dR["su_kormyung"] + ""));          // 한글명
            suR.engMyung = GetStr(Strings.Trim(dR["su_engmyung"] + ""));          // 영문명

            suR.Gasan = Strings.Trim(dR["su_gasan"] + "");          // 가산율 코드
            suR.Susul = Strings.Trim(dR["su_susul"] + "");          // 수술계산코드
            // These three are the only numeric fields in this structure, and each conversion
            // receives the raw column object. Numeric columns and numeric text both convert, but
            // an empty or DBNull column is not defaulted to 0 here as the jk_ amounts are in
            // jkReadFromDr.
            suR.lDanga = Conversions.ToDouble(dR["su_ldanga"]);                  // 장려금 유무
            suR.Danga = Conversions.ToDouble(dR["su_danga"]);              // 건정심 수가
            suR.Jumsu = Conversions.ToDouble(dR["su_jumsu"]);              // 환산지수
            suR.Sanmyung = GetStr(Strings.Trim(dR["su_sanmyung"] + ""));      // 산정특례코드
            suR.Jang = Strings.Trim(dR["su_jang"] + "");           // 장지정
            suR.Subs = Strings.Trim(dR["su_sub"] + "");            // 상하부구분
            suR.sBunryu = Strings.Trim(dR["su_sbunryu"] + "");          // 수가분류
            suR.Gu = Strings.Trim(dR["su_gu"] + "");               // 구
            suR.Jungji = Strings.Trim(dR["su_jungji"] + "");        // 중지일
            suR.hCode = Strings.Trim(dR["su_hcode"] + "");         // 항목구분
            suR.mCode = Strings.Trim(dR["su_mcode"] + "");         // 재료구분
            suR.Multiple = Strings.Trim(dR["su_multiple"] + ""); // 일반조제, 노령증진 가감률

            // 공과대상 여부
            suR.Gonghyu = Strings.Trim(dR["su_gonghyu"] + "");      // 공과대상 여부
            suR.Simya = Strings.Trim(dR["su_simya"] + "");         // 심야가산 적용여부
            suR.Nai = Strings.Trim(dR["su_nai"] + "");             // 1시간가산 적용여부
            suR.Noin = Strings.Trim(dR["su_noin"] + "");           // 소아가산 적용여부
            suR.Ilban = Strings.Trim(dR["su_ilban"] + "");         // 일반조제 가산여부
            suR.Hyungbu = Strings.Trim(dR["su_hyungbu"] + "");    // 형별 가산 여부
            suR.Sunghyung = Strings.Trim(dR["su_sunghyung"] + ""); // 수술형별 가산 적용여부
            suR.Neuro = Strings.Trim(dR["su_neuro"] + "");           // 신경차단술 가산 적용여부

            // DRG관련 여부
            suR.lDrg = Strings.Trim(dR["su_ldrg"] + "");            // 장려금에 DRG계산법 적용이 여부
            if (Operators.CompareString(Strings.Trim(suR.lDrg), "1", false) != 0)
            {
                suR.lDrg = "0";
            }

            // Same normalization as lDrg: "1" is kept and everything else is recorded as "0".
            suR.wDrg = Strings.Trim(dR["su_wdrg"] + "");            // 상대가치점수 DRG에 참여여부 (1:참여, 그외:미참여)
            if (Operators.CompareString(Strings.Trim(suR.wDrg), "1", false) != 0)
            {
                suR.wDrg = "0";
            }

            // ER follows the same "1" or "0" rule.
            suR.ER = Strings.Trim(dR["su_er"] + "");                // ER 적용여부 (1:포함, 그외:제외)
            if (Operators.CompareString(Strings.Trim(suR.ER), "1", false) != 0)
            {
                suR.ER = "0";
            }

            // 외래 DRG참여 여부
            suR.Drg = Strings.Trim(dR["su_drg"] + "");  // 구분(1:DRG제외/2:주사/3:처치/4:외과/5:투약/6:기타/7:기구/8:숙식/
            if (Conversion.Val(suR.Drg) == 0)
            {
                suR.Drg = "0";
            }

            // The exclusion flag is reduced to "1" or "0" in the same way as the DRG flags.
            suR.jaboNot = Strings.Trim(dR["su_notjabo"] + ""); // 보상금 적용제외항목
            if (Operators.CompareString(Strings.Trim(suR.jaboNot), "1", false) != 0)
            {
                suR.jaboNot = "0";
            }

            // 의료질평가 포함여부
            suR.Quality = Strings.Trim(dR["su_quality"] + "");       // 의료질 평가
            if (Operators.CompareString(Strings.Trim(suR.Quality), "1", false) != 0)
            {
                suR.Quality = "0";
            }

            // Xray and spCode are kept as trimmed text with no normalization.
            suR.Xray = Strings.Trim(dR["su_xray"] + "");                 // 의료질 평가용 상대가치점수
            suR.spCode = Strings.Trim(dR["su_spcode"] + "");                 // 요양급여비용 청구서 양식매핑 코드
            // Np is the last flag forced to "1" or "0"; its normalization does not depend on any
            // other field.
            suR.Np = Strings.Trim(dR["su_np"] + "");                 // 선택진료여부
            if (Operators.CompareString(Strings.Trim(suR.Np), "1", false) != 0)
            {
                suR.Np = "0";
            }

            // After the steps above, the six fields lDrg, wDrg, ER, jaboNot, Quality and Np can
            // only hold "1" or "0".
            return suR;
        }

        /// <summary>
        /// Builds a drug-price structure from a row with ya_ columns. Nothing is normalized after
        /// reading: text columns are trimmed, most also pass through GetStr, and a subset including
        /// Code, Ymd, the Yewe fields, Bigub, Dur, Age, Cymd, Rarity, yaNot, Multiple and Gupyeo is
        /// kept as plain trimmed text.
        /// </summary>
        public static cspCalculateStructure.clsCalculateStructure.yakgaStructure yaReadFromDr(DataRow dR)
        {
            cspCalculateStructure.clsCalculateStructure.yakgaStructure yaR = new cspCalculateStructure.clsCalculateStructure.yakgaStructure();

            // 구조체 초기화
            yaR.Initialize();

            yaR.Code = Strings.Trim(dR["ya_code"] + "");                             // 수가코드
            yaR.Ymd = Strings.Trim(dR["ya_ymd"] + "");                               // 수가적용일자
            yaR.delGu = GetStr(Strings.Trim(dR["ya_delgu"] + ""));                // 삭제구분
            yaR.Danga = Conversions.ToDouble(dR["ya_danga"]);                           // 장려금수가
            yaR.Tejang = Conversions.ToDouble(dR["ya_tejang"]);                         // 건강보험심사평가원 고시금액
            yaR.Toyeo = GetStr(Strings.Trim(dR["ya_toyeo"] + ""));                // 투여구분
            yaR.Myung = GetStr(Strings.Trim(dR["ya_myung"] + ""));                // 성분명
            yaR.Fixed = GetStr(Strings.Trim(dR["ya_fixed"] + ""));                // 급여구분 생동등여부
            yaR.Danwi = GetStr(Strings.Trim(dR["ya_danwi"] + ""));                // 단위
            yaR.Site = GetStr(Strings.Trim(dR["ya_site"] + ""));                  // 업소코드
            yaR.Bunryu = GetStr(Strings.Trim(dR["ya_bunryu"] + ""));              // 분류번호
            yaR.Sungbun = GetStr(Strings.Trim(dR["ya_sungbun"] + ""));            // 성분코드
            yaR.Junmun = GetStr(Strings.Trim(dR["ya_junmun"] + ""));              // 전문일반구분
            yaR.TejangGu = GetStr(Strings.Trim(dR["ya_tejanggu"] + ""));          // 고시금액변경 구분
            yaR.Dongdeung = GetStr(Strings.Trim(dR["ya_dongdeung"] + ""));        // 동등변경산정 여부
            yaR.Daeche = GetStr(Strings.Trim(dR["ya_daeche"] + ""));              // 대체가능
            // The three Yewe fields skip GetStr, so whatever GetStr does to the neighbouring text
            // fields is not applied to them.
            yaR.Yewe1 = Strings.Trim(dR["ya_yewe1"] + "");                    // 예외적수급
            yaR.Yewe2 = Strings.Trim(dR["ya_yewe2"] + "");                    // 예외적수급사유
            yaR.Yewe3 = Strings.Trim(dR["ya_yewe3"] + "");                    // 예외적수급사유
            yaR.Jojegu = GetStr(Strings.Trim(dR["ya_jojegu"] + ""));              // 조제구분
            yaR.Bigub = Strings.Trim(dR["ya_bigub"] + "");                    // 비급여
            yaR.Dur = Strings.Trim(dR["ya_dur"] + "");                        // DUR
            yaR.Age = Strings.Trim(dR["ya_age"] + "");                        // 다빈도,스틱밴드,테이프용,양방포함
            yaR.ageDanwi = GetStr(Strings.Trim(dR["ya_agedanwi"] + ""));          // 다빈도,스틱밴드,테이프용,양방포함
            yaR.Cymd = Strings.Trim(dR["ya_cymd"] + "");                      // 수가고시변경일자

            yaR.Etc1 = GetStr(Strings.Trim(dR["ya_etc1"] + ""));                  // 여분
            yaR.Etc2 = GetStr(Strings.Trim(dR["ya_etc2"] + ""));                  // 여분
            yaR.Etc3 = GetStr(Strings.Trim(dR["ya_etc3"] + ""));                  // 여분

            yaR.Rarity = Strings.Trim(dR["ya_rarity"] + "");                 // 희귀
            yaR.yaNot = Strings.Trim(dR["ya_not"] + "");                       // 변경불가
            yaR.Etc4 = GetStr(Strings.Trim(dR["ya_etc4"] + ""));                  // 여분
            yaR.Etc5 = GetStr(Strings.Trim(dR["ya_etc5"] + ""));                  // 여분
            yaR.Etc6 = GetStr(Strings.Trim(dR["ya_etc6"] + ""));                  // 여분

            yaR.equalCode = GetStr(Strings.Trim(dR["ya_equalcode"] + ""));    // 동등성평가 비급여코드
            yaR.cFixed = GetStr(Strings.Trim(dR["ya_cfixed"] + ""));              // 업무: 기관구분0: 종합, 1: 병원, 2: 의원, 3: 치과, 4: 한방, 5:조산, 6: 보건
            yaR.Bigo = GetStr(Strings.Trim(dR["ya_bigo"] + ""));                  // 비급여 약제 비교코드
            yaR.Etc7 = GetStr(Strings.Trim(dR["ya_etc7"] + ""));                  // 여분
            yaR.Etc8 = GetStr(Strings.Trim(dR["ya_etc8"] + ""));                  // 여분
            yaR.Etc9 = GetStr(Strings.Trim(dR["ya_etc9"] + ""));                  // 여분
            yaR.Etc10 = GetStr(Strings.Trim(dR["ya_etc10"] + ""));                // 여분
            yaR.Multiple = Strings.Trim(dR["ya_multiple"] + "");              // 일반조제, 노영증진 가증율 사용여부
            yaR.Gupyeo = Strings.Trim(dR["ya_gupyeo"] + "");                  // 신생아 선택급여구분
            return yaR;
        }


        /// <summary>
        /// Builds a material structure from a row with ij_ columns. Unlike the other readers, its
        /// price is read through Conversion.Val, so an empty or non-numeric price column gives 0
        /// instead of failing.
        /// </summary>
        public static cspCalculateStructure.clsCalculateStructure.jaeryoStructure jaReadFromDr(DataRow dR)
        {
            cspCalculateStructure.clsCalculateStructure.jaeryoStructure jaR = new cspCalculateStructure.clsCalculateStructure.jaeryoStructure();

            // 구조체 초기화
            jaR.Initialize();

            jaR.Code = Strings.Trim(dR["ij_code"] + "");                      // 수가코드
            jaR.Ymd = Strings.Trim(dR["ij_ymd"] + "");                          // 수가적용일자
            jaR.Myung = GetStr(Strings.Trim(dR["ij_myung"] + ""));                // 업체명
            jaR.Size = GetStr(Strings.Trim(dR["ij_size"] + ""));                  // 사이즈
            jaR.Danwi = GetStr(Strings.Trim(dR["ij_danwi"] + ""));                // 단위
            // Val reads the leading numeric part of the trimmed text and returns 0 when there is
            // none: "" or DBNull gives 0, "1500" gives 1500, and "12.5abc" gives 12.5.
            jaR.Danga = Conversion.Val(Strings.Trim(dR["ij_danga"] + ""));        // 건강보험심사평가원 고시금액
            jaR.Site = GetStr(Strings.Trim(dR["ij_site"] + ""));                  // ^업소코드
            jaR.Jaejil = GetStr(Strings.Trim(dR["ij_jaejil"] + ""));              // ^제조일
            jaR.suibSite = GetStr(Strings.Trim(dR["ij_suibsite"] + ""));          // ^수입업소
            // These four columns are kept as trimmed text without GetStr, while the Etc fields
            // below go through it.
            jaR.Gupyeo = Strings.Trim(dR["ij_gupyeo"] + "");                      // 신생아 선택급여구분
            jaR.Multiple = Strings.Trim(dR["ij_multiple"] + "");                // 일반조제, 노영증진 가증율 사용여부
            jaR.classCode = Strings.Trim(dR["ij_classcode"] + "");              // 분류코드
            jaR.className = Strings.Trim(dR["ij_classname"] + "");              // 분류명칭
            jaR.Etc1 = GetStr(Strings.Trim(dR["ij_etc1"] + ""));                  // 여분
            jaR.Etc2 = GetStr(Strings.Trim(dR["ij_etc2"] + ""));                  // 여분
            jaR.Etc3 = GetStr(Strings.Trim(dR["ij_etc3"] + ""));                  // 여분
            jaR.Etc4 = GetStr(Strings.Trim(dR["ij_etc4"] + ""));                  // 여분
            jaR.Etc5 = GetStr(Strings.Trim(dR["ij_etc5"] + ""));                  // 여분
            return jaR;
        }

        /// <summary>
        /// 검사코드 읽기
        /// </summary>
        /// <param name="dR"></param>
        /// <returns></returns>
        public static cspCalculateStructure.clsCalculateStructure.ysStructure ysReadFromDr(DataRow dR)
        {
            // Builds an examination-code structure from a row with ys_ columns. Every field except
            // MaxIlto is plain trimmed text, with no GetStr pass and no normalization.
            // hysReadFromDr reads the same leading columns into a different structure.
            cspCalculateStructure.clsCalculateStructure.ysStructure ysR = new cspCalculateStructure.clsCalculateStructure.ysStructure();

            // 구조체 초기화
            ysR.Initialize();

            // Count-like columns such as Haesu, Ilto, Day, Minwg and MinIlto are stored as text,
            // not converted, so an empty column stays "" instead of becoming 0.
            ysR.Code = Strings.Trim(dR["ys_code"] + "");                        // 검사코드
            ysR.hmCode = Strings.Trim(dR["ys_hmcode"] + "");                    // 검사수가코드
            ysR.Yakgu = Strings.Trim(dR["ys_yakgu"] + "");                      // 약구분
            ysR.sutakGu = Strings.Trim(dR["ys_sutakgu"] + "");                  // 수탁구분
            ysR.Yoyangno = Strings.Trim(dR["ys_yoyangno"] + "");                // 요양번호
            ysR.Bunryu = Strings.Trim(dR["ys_bunryu"] + "");                    // 분류번호
            ysR.Danwi = Strings.Trim(dR["ys_danwi"] + "");                      // 단위
            ysR.DCode = Strings.Trim(dR["ys_dcode"] + "");                      // DCODE
            ysR.Haesu = Strings.Trim(dR["ys_haesu"] + "");                      // 일 총수
            ysR.Ilto = Strings.Trim(dR["ys_ilto"] + "");                        // 일당보험일수
            ysR.Day = Strings.Trim(dR["ys_day"] + "");                          // 시행 일수
            ysR.buCode = Strings.Trim(dR["ys_bucode"] + "");                    // 기초수가
            ysR.skCode = Strings.Trim(dR["ys_skcode"] + "");                    // 공과
            ysR.Jungji = Strings.Trim(dR["ys_jungji"] + "");                    // 중지일자
            ysR.Yewe = Strings.Trim(dR["ys_yewe"] + "");                        // 예외코드
            ysR.gmCode = Strings.Trim(dR["ys_gmcode"] + "");                    // 공과코드
            ysR.Amp = Strings.Trim(dR["ys_amp"] + "");                          // 대체코드
            ysR.DayCheck = Strings.Trim(dR["ys_daycheck"] + "");                // 시행일수 제외
            ysR.HaesuCheck = Strings.Trim(dR["ys_haesucheck"] + "");            // 일 총수 체크
            ysR.Yongbup = Strings.Trim(dR["ys_yongbup"] + "");                  // 검체구분 체크
            ysR.Jobang = Strings.Trim(dR["ys_jobang"] + "");                    // 고주파 처치구분
            ysR.Chamgo = Strings.Trim(dR["ys_chamgo"] + "");                    // 참고사항
            ysR.Sungbun = Strings.Trim(dR["ys_sungbun"] + "");                  // 성분코드
            ysR.Username = Strings.Trim(dR["ys_username"] + "");                // 영업장명
            ysR.Minwg = Strings.Trim(dR["ys_minwg"] + "");                      // 최소수가 조정치
            ysR.Maxwg = Strings.Trim(dR["ys_maxwg"] + "");                      // 최대수가 조정치
            ysR.Addwg = Strings.Trim(dR["ys_addwg"] + "");                      // 가산수가 조정치
            ysR.MinIlto = Strings.Trim(dR["ys_minilto"] + "");                  // 최소일투
            ysR.AddIlto = Strings.Trim(dR["ys_addilto"] + "");                  // 가산일투
            ysR.WeChk = Strings.Trim(dR["ys_wechk"] + "");                      // 가중치체크
            ysR.Jinchal = Strings.Trim(dR["ys_jinchal"] + "");                  // 의료질평가 진찰포함
            ysR.MaxIlto = Conversions.ToDouble(dR["ys_maxilto"] is DBNull ? null : dR["ys_maxilto"]);                        // 최고일투

            ysR.Etc1 = Strings.Trim(dR["ys_etc1"] + "");                       // 기타
            ysR.Etc2 = Strings.Trim(dR["ys_etc2"] + "");                       // 기타
            ysR.Etc3 = Strings.Trim(dR["ys_etc3"] + "");                       // 기타
            ysR.Etc4 = Strings.Trim(dR["ys_etc4"] + "");                       // 기타
            ysR.Etc5 = Strings.Trim(dR["ys_etc5"] + "");                       // 기타
            ysR.Etc6 = Strings.Trim(dR["ys_etc6"] + "");                       // 기타
            ysR.acctDept = Strings.Trim(dR["ys_acctdept"] + "");
            ysR.acctMyung = Strings.Trim(dR["ys_acctmyung"] + "");               // 비용계정 종속명
            ysR.Etc7 = Strings.Trim(dR["ys_etc7"] + "");                       // 기타
            ysR.Etc8 = Strings.Trim(dR["ys_etc8"] + "");                       // 기타
            ysR.Etc9 = Strings.Trim(dR["ys_etc9"] + "");                       // 기타
            ysR.Etc10 = Strings.Trim(dR["ys_etc10"] + "");                      // 기타
            ysR.productCode = Strings.Trim(dR["ys_productcode"] + "");          // 품목코드
            ysR.Special = Strings.Trim(dR["ys_special"] + "");                  // 특수약품구분자
            ysR.notBatch = Strings.Trim(dR["ys_notbatch"] + "");                // 배치등록 제외
            ysR.Etc11 = Strings.Trim(dR["ys_etc11"] + "");                      // 기타
            ysR.Etc12 = Strings.Trim(dR["ys_etc12"] + "");                      // 기타
            ysR.Etc13 = Strings.Trim(dR["ys_etc13"] + "");                      // 기타
            ysR.Etc14 = Strings.Trim(dR["ys_etc14"] + "");                      // 기타
            ysR.Etc15 = Strings.Trim(dR["ys_etc15"] + "");                      // 기타

            return ysR;
        }

        /// <summary>
        /// 검사코드 읽기
        /// </summary>
        /// <param name="dR"></param>
        /// <returns></returns>
        public static cspCalculateStructure.clsCalculateStructure.jkStructure jkReadFromDr(DataRow dR)
        {
            // Builds an item-code structure from a row with jk_ columns. Money fields start at 0
            // and are overwritten only when the trimmed text passes IsNumeric, going through
            // decimal to double. AddPct and MinusPct go through decimal to int instead. After the
            // copy, the category codes boGu, jbGu and sjGu are reduced to a fixed set.
            cspCalculateStructure.clsCalculateStructure.jkStructure jkR = new cspCalculateStructure.clsCalculateStructure.jkStructure();

            // 구조체 초기화
            jkR.Initialize();

            jkR.Code = Strings.Trim(dR["jk_code"] + ""); ;                  // 검사코드
            jkR.Ymd = Strings.Trim(dR["jk_ymd"] + "");                    // 수가일자
            jkR.yCode = Strings.Trim(dR["jk_ycode"] + "");                  // 요양급여코드
            jkR.korMyung = GetStr(Strings.Trim(dR["jk_kormyung"] + ""));          // 한글명
            jkR.engMyung = GetStr(Strings.Trim(dR["jk_engmyung"] + ""));          // 영문명
            jkR.engName = GetStr(Strings.Trim(dR["jk_engname"] + ""));            // 검사 영문명
            // Zero is set first, so a blank, DBNull or non-numeric column leaves 0. For example,
            // "" gives 0 and "15000" gives 15000.
            jkR.Tejang = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_tejang"] + "")))
                jkR.Tejang = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_tejang"] + "")));    // 건강보험심사평가원 고시금액
            jkR.boGu = Strings.Trim(dR["jk_bogu"] + "");                    // 본원항목구분코드
            // The three gasan flags pass an extra argument of 1 to GetStr, unlike every other
            // GetStr call in this reader.
            jkR.boGasan = GetStr(Strings.Trim(dR["jk_bogasan"] + ""), 1);             // 본임항목 가산율 적용여부
            jkR.jbGu = Strings.Trim(dR["jk_jbgu"] + "");                      // 의과항목구분코드
            jkR.jbGasan = GetStr(Strings.Trim(dR["jk_jbgasan"] + ""), 1);             // 의과항목 가산율 적용여부
            jkR.sjGu = Strings.Trim(dR["jk_sjgu"] + "");                      // 수가코드별 환자입원구분 기본값
            jkR.sjGasan = GetStr(Strings.Trim(dR["jk_sjgasan"] + ""), 1);             // 수가코드별 가산율 적용여부 기본값
            jkR.GhCheck = Strings.Trim(dR["jk_ghcheck"] + "");                // 공휴일 가산 적용여부
            jkR.SmCheck = Strings.Trim(dR["jk_smcheck"] + "");                // 심야가산 적용여부
            jkR.NaiCheck = Strings.Trim(dR["jk_naicheck"] + "");              // 1시간 가산 적용여부
            jkR.XrayCheck = Strings.Trim(dR["jk_xraycheck"] + "");           // 영상진단 가산 적용여부
            jkR.MaCheck = Strings.Trim(dR["jk_macheck"] + "");                // 마취가산 적용여부
            jkR.yCodeCheck = Strings.Trim(dR["jk_ycodecheck"] + "");          // 병원특성 정보의 요양기호 사용여부 0과 1
            // BoDanga through IlDanga repeat the Tejang pattern: 0 unless the trimmed column
            // passes IsNumeric.
            jkR.BoDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bodanga"] + "")))
                jkR.BoDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bodanga"] + "")));  // ^보임외래금액
            jkR.BoKDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bokdanga"] + "")))
                jkR.BoKDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bokdanga"] + "")));// ^보임외래전액본인
            jkR.BoSDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bosdanga"] + "")))
                jkR.BoSDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bosdanga"] + "")));// ^보임외래선택진료
            jkR.jbDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbdanga"] + "")))
                jkR.jbDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbdanga"] + "")));  // ^의임외래금액
            jkR.JbKDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbkdanga"] + "")))
                jkR.JbKDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbkdanga"] + "")));// ^의임외래전액본인
            jkR.JbSDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbsdanga"] + "")))
                jkR.JbSDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbsdanga"] + "")));// ^의임외래선택진료
            jkR.IlDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_ildanga"] + "")))
                jkR.IlDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_ildanga"] + ""))); // ^일반예약 2008.01.26
            // From NoinCheck on, the text columns here go through GetStr; hjkReadFromDr reads the
            // same columns as plain trimmed text.
            jkR.NoinCheck = GetStr(Strings.Trim(dR["jk_noincheck"] + ""));        // ^일반 0 소아 1 가산 사용여부
            jkR.Extend = GetStr(Strings.Trim(dR["jk_extend"] + ""));              // ^연장 0 , 1 적용여부
            jkR.Daeche = GetStr(Strings.Trim(dR["jk_daeche"] + ""));              // 대체코드 대체 가능시 "1" 불가능시 ""
            jkR.Username = GetStr(Strings.Trim(dR["jk_username"] + ""));          // 구분코드가 기본일때 영업장명 체크
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
            // even neighbour, so "12.5" gives 12 and "13.5" gives 14. A value outside the Int32
            // range throws OverflowException, and non-numeric text leaves 0. MinusPct below
            // follows the same rule.
            jkR.AddPct = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_addpct"] + "")))
                jkR.AddPct = System.Convert.ToInt32(Conversions.ToDecimal(Strings.Trim(dR["jk_addpct"] + "")));    // 1일평균사용이하 180일이상
            jkR.MinusPct = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_minuspct"] + "")))
                jkR.MinusPct = System.Convert.ToInt32(Conversions.ToDecimal(Strings.Trim(dR["jk_minuspct"] + "")));// 1일평균사용이상 30일이상
            jkR.Dur = GetStr(Strings.Trim(dR["jk_dur"] + ""));                    // DUR 품목구분
            jkR.Age = GetStr(Strings.Trim(dR["jk_age"] + ""));                    // 일반명처방목록정보제공품목, 스틱밴드,테이프용,양방에서만산정
            jkR.ageDanwi = GetStr(Strings.Trim(dR["jk_agedanwi"] + ""));          // 일반명처방목록정보제공품목, 스틱밴드,테이프용,양방에서만산정
            jkR.Etc1 = GetStr(Strings.Trim(dR["jk_etc1"] + ""));                  // ^여분
            jkR.Etc2 = GetStr(Strings.Trim(dR["jk_etc2"] + ""));                  // ^여분
            jkR.Etc3 = GetStr(Strings.Trim(dR["jk_etc3"] + ""));                  // ^여분
            // Keeps boGu only when it is one of 1, 3, 4, 5, 6, A or B, and replaces anything else
            // with "0". The match is exact and case-sensitive, so "2", "a", "" and "C" all become
            // "0", while "0" stays "0".
            switch (Strings.Trim(jkR.boGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    jkR.boGu = "0";
                    break;
            }

            // jbGu is reduced with the same allowed set as boGu.
            switch (Strings.Trim(jkR.jbGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    jkR.jbGu = "0";
                    break;
            }

            // sjGu uses the same set. The three switches run after all three codes have been read,
            // and none of them depends on the others.
            switch (Strings.Trim(jkR.sjGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    jkR.sjGu = "0";
                    break;
            }

            // These reads come after the normalization but do not interact with it; Multiple and
            // Etc4 to Etc10 go through GetStr like the earlier text fields.
            jkR.Multiple = GetStr(Strings.Trim(dR["jk_multiple"] + ""));          // 일반조제, 노영증진 가증율 사용여부
            jkR.Etc4 = GetStr(Strings.Trim(dR["jk_etc4"] + ""));                  // ^여분
            jkR.Etc5 = GetStr(Strings.Trim(dR["jk_etc5"] + ""));                  // ^여분
            jkR.Etc6 = GetStr(Strings.Trim(dR["jk_etc6"] + ""));                  // ^여분
            jkR.Etc7 = GetStr(Strings.Trim(dR["jk_etc7"] + ""));                  // ^여분
            jkR.Etc8 = GetStr(Strings.Trim(dR["jk_etc8"] + ""));                  // ^여분
            jkR.Etc9 = GetStr(Strings.Trim(dR["jk_etc9"] + ""));                  // ^여분
            jkR.Etc10 = GetStr(Strings.Trim(dR["jk_etc10"] + ""));                // ^여분
            return jkR;
        }
        /// <summary>
        /// Builds a second examination structure from the same ys_ columns as ysReadFromDr. It
        /// shares that reader's leading text fields, adds columns ysReadFromDr does not read,
        /// including spCode, hChk, notLDRG, Bigup, boHoon, notJumsu, childIlto1 to childIlto4,
        /// subChk and Basis, and stops at Etc5. Only MaxIlto is guarded against DBNull.
        /// </summary>
        public static cspCalculateStructure.clsCalculateStructure.hysStructure hysReadFromDr(DataRow dR)
        {
            cspCalculateStructure.clsCalculateStructure.hysStructure hysR = new cspCalculateStructure.clsCalculateStructure.hysStructure();


            // 구조체 초기화
            hysR.Initialize();

            hysR.Code = Strings.Trim(dR["ys_code"] + "");                       // 검사코드
            hysR.hmCode = Strings.Trim(dR["ys_hmcode"] + "");                   // 검사수가코드
            hysR.Yakgu = Strings.Trim(dR["ys_yakgu"] + "");                     // ^약구분
            hysR.sutakGu = Strings.Trim(dR["ys_sutakgu"] + "");                 // ^수탁구분
            hysR.Yoyangno = Strings.Trim(dR["ys_yoyangno"] + "");               // ^요양번호
            hysR.Bunryu = Strings.Trim(dR["ys_bunryu"] + "");                   // ^분류번호
            hysR.Danwi = Strings.Trim(dR["ys_danwi"] + "");                     // ^단위
            hysR.DCode = Strings.Trim(dR["ys_dcode"] + "");                     // ^DCODE
            hysR.Haesu = Strings.Trim(dR["ys_haesu"] + "");                     // ^일 총수
            hysR.Ilto = Strings.Trim(dR["ys_ilto"] + "");                       // ^일당보험일수
            hysR.Day = Strings.Trim(dR["ys_day"] + "");                         // ^시행 일수
            hysR.buCode = Strings.Trim(dR["ys_bucode"] + "");                   // ^기초수가
            hysR.skCode = Strings.Trim(dR["ys_skcode"] + "");                   // ^공과
            hysR.Jungji = Strings.Trim(dR["ys_jungji"] + "");                   // ^중지일자
            hysR.Yewe = Strings.Trim(dR["ys_yewe"] + "");                       // ^예외코드
            hysR.gmCode = Strings.Trim(dR["ys_gmcode"] + "");                   // ^공과코드
            hysR.Amp = Strings.Trim(dR["ys_amp"] + "");                         // ^대체코드
            hysR.DayCheck = Strings.Trim(dR["ys_daycheck"] + "");               // ^시행일수 제외
            hysR.HaesuCheck = Strings.Trim(dR["ys_haesucheck"] + "");           // ^일 총수 체크
            hysR.Yongbup = Strings.Trim(dR["ys_yongbup"] + "");                 // ^검체구분 체크
            hysR.Jobang = Strings.Trim(dR["ys_jobang"] + "");                   // ^고주파 처치구분
            hysR.Chamgo = Strings.Trim(dR["ys_chamgo"] + "");                   // ^참고사항
            hysR.Sungbun = Strings.Trim(dR["ys_sungbun"] + "");                 // ^성분코드
            hysR.Username = Strings.Trim(dR["ys_username"] + "");               // ^영업장명
            hysR.Minwg = Strings.Trim(dR["ys_minwg"] + "");                     // ^최소수가 조정치
            hysR.Maxwg = Strings.Trim(dR["ys_maxwg"] + "");                     // ^최대수가 조정치
            hysR.Addwg = Strings.Trim(dR["ys_addwg"] + "");                     // ^가산수가 조정치
            hysR.MinIlto = Strings.Trim(dR["ys_minilto"] + "");                 // ^최소일투
            hysR.AddIlto = Strings.Trim(dR["ys_addilto"] + "");                 // ^가산일투
            hysR.WeChk = Strings.Trim(dR["ys_wechk"] + "");                     // ^가중치체크
            hysR.spCode = Strings.Trim(dR["ys_spcode"] + "");
            hysR.hChk = Strings.Trim(dR["ys_hchk"] + "");                       // 일반수가 환산 유무
            hysR.notLDRG = Strings.Trim(dR["ys_notldrg"] + "");
            hysR.Bigup = Strings.Trim(dR["ys_bigup"] + "");                     // 비급여 7% 환산부담금 부과여부
            hysR.boHoon = Strings.Trim(dR["ys_bohoon"] + "");                   // 기관유형별 또는 의료기관 종별 보훈가산율 적용여부 0:미적용 1:적용
            hysR.Jinchal = Strings.Trim(dR["ys_jinchal"] + "");                 // 의료질평가 진찰포함
            // Same DBNull-to-null swap as in ysReadFromDr, so an empty column yields 0.
            hysR.MaxIlto = Conversions.ToDouble(dR["ys_maxilto"] is DBNull ? null : dR["ys_maxilto"]);                       // ^최고일투
            hysR.notJumsu = Strings.Trim(dR["ys_notjumsu"] + "");               // ^분류별 총점 누계에서 제외할 시 "1"
            // Unlike MaxIlto just above, these four conversions receive the column object with no
            // DBNull swap, so each ys_childilto column must hold a number or numeric text for the
            // read to succeed.
            hysR.childIlto1 = Conversions.ToDouble(dR["ys_childilto1"]);                 // ^소아일수1
            hysR.childIlto2 = Conversions.ToDouble(dR["ys_childilto2"]);                 // ^소아일수2
            hysR.childIlto3 = Conversions.ToDouble(dR["ys_childilto3"]);                 // ^소아일수3
            hysR.childIlto4 = Conversions.ToDouble(dR["ys_childilto4"]);                 // ^소아일수4
            hysR.subChk = Strings.Trim(dR["ys_subchk"] + "");                   // ^치과상하부 유무 체크    2008.11.18 추가 
            hysR.Basis = Strings.Trim(dR["ys_basis"] + "");                     // 산정기준단위             2009.02.18 추가 

            hysR.Etc1 = Strings.Trim(dR["ys_etc1"] + "");                       // ^기타
            hysR.Etc2 = Strings.Trim(dR["ys_etc2"] + "");                       // ^기타
            hysR.Etc3 = Strings.Trim(dR["ys_etc3"] + "");                       // ^기타
            hysR.Etc4 = Strings.Trim(dR["ys_etc4"] + "");                       // ^기타
            hysR.Etc5 = Strings.Trim(dR["ys_etc5"] + "");                       // ^기타
            return hysR;
        }

        /// <summary>
        /// 항목코드
        /// </summary>
        /// <param name="dR"></param>
        /// <returns></returns>
        public static cspCalculateStructure.clsCalculateStructure.hjkStructure hjkReadFromDr(DataRow dR)
        {
            // Builds a second item-code structure from the same jk_ columns as jkReadFromDr. It
            // differs in three ways: a yCode beginning with "000" is shortened, AddPct and
            // MinusPct stay as text with "0" for non-numeric input, and NoinCheck through the Etc
            // fields are plain trimmed text without GetStr. The money fields and the category-code
            // normalization match jkReadFromDr.
            cspCalculateStructure.clsCalculateStructure.hjkStructure hjkR = new cspCalculateStructure.clsCalculateStructure.hjkStructure();

            // 구조체 초기화
            hjkR.Initialize();

            hjkR.Code = Strings.Trim(dR["jk_code"] + ""); ;                  // 검사코드
            hjkR.Ymd = Strings.Trim(dR["jk_ymd"] + "");                    // 수가일자
            hjkR.yCode = Strings.Trim(dR["jk_ycode"] + "");                  // 요양급여코드
            // When yCode starts with "000", Mid from position 4 for 5 characters drops the three
            // zeros and keeps at most the next five. "00012345" becomes "12345", "000123456" also
            // becomes "12345", and "000" alone becomes "". Codes without that prefix are left as
            // read.
            if (Operators.CompareString(Strings.Left(hjkR.yCode, 3), "000", false) == 0)
            {
                hjkR.yCode = Strings.Mid(hjkR.yCode, 4, 5);
            }

            hjkR.korMyung = GetStr(Strings.Trim(dR["jk_kormyung"] + ""));         // 한글명
            hjkR.engMyung = GetStr(Strings.Trim(dR["jk_engmyung"] + ""));         // 영문명
            // Money fields use the same zero-then-parse pattern as jkReadFromDr, so a blank or
            // non-numeric column leaves 0.
            hjkR.Tejang = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_tejang"] + "")))
                hjkR.Tejang = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_tejang"] + "")));    // 건강보험심사평가원 고시금액
            hjkR.boGu = Strings.Trim(dR["jk_bogu"] + "");                    // 본원항목구분코드
            hjkR.boGasan = GetStr(Strings.Trim(dR["jk_bogasan"] + ""), 1);             // 본임항목 가산율 적용여부
            hjkR.jbGu = Strings.Trim(dR["jk_jbgu"] + "");                    // 의과항목구분코드
            hjkR.jbGasan = GetStr(Strings.Trim(dR["jk_jbgasan"] + ""), 1);             // 의과항목 가산율 적용여부
            hjkR.sjGu = Strings.Trim(dR["jk_sjgu"] + "");                    // 수가코드별 환자입원구분 기본값
            hjkR.sjGasan = GetStr(Strings.Trim(dR["jk_sjgasan"] + ""), 1);             // 수가코드별 가산율 적용여부 기본값
            hjkR.GhCheck = Strings.Trim(dR["jk_ghcheck"] + "");              // 공휴일 가산 적용여부
            hjkR.SmCheck = Strings.Trim(dR["jk_smcheck"] + "");              // 심야가산 적용여부
            hjkR.NaiCheck = Strings.Trim(dR["jk_naicheck"] + "");                // 1시간 가산 적용여부
            hjkR.XrayCheck = Strings.Trim(dR["jk_xraycheck"] + "");           // 영상진단 가산 적용여부
            hjkR.MaCheck = Strings.Trim(dR["jk_macheck"] + "");              // 마취가산 적용여부
            hjkR.yCodeCheck = Strings.Trim(dR["jk_ycodecheck"] + "");            // 병원특성 정보의 요양기호 사용여부 0과 1
            hjkR.BoDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bodanga"] + "")))
                hjkR.BoDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bodanga"] + "")));  // ^보임외래금액
            hjkR.BoKDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bokdanga"] + "")))
                hjkR.BoKDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bokdanga"] + "")));// ^보임외래전액본인
            hjkR.BoSDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_bosdanga"] + "")))
                hjkR.BoSDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_bosdanga"] + "")));// ^보임외래선택진료
            hjkR.jbDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbdanga"] + "")))
                hjkR.jbDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbdanga"] + "")));  // ^의임외래금액
            hjkR.JbKDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbkdanga"] + "")))
                hjkR.JbKDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbkdanga"] + "")));// ^의임외래전액본인
            hjkR.JbSDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_jbsdanga"] + "")))
                hjkR.JbSDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_jbsdanga"] + "")));// ^의임외래선택진료
            hjkR.IlDanga = 0;
            if (Information.IsNumeric(Strings.Trim(dR["jk_ildanga"] + "")))
                hjkR.IlDanga = Convert.ToDouble(Conversions.ToDecimal(Strings.Trim(dR["jk_ildanga"] + "")));  // ^일반예약 2008.01.26
            hjkR.NoinCheck = Strings.Trim(dR["jk_noincheck"] + "");         // ^일반 0 소아 1 가산 사용여부
            hjkR.Extend = Strings.Trim(dR["jk_extend"] + "");              // ^연장 0 , 1 적용여부
            hjkR.Daeche = Strings.Trim(dR["jk_daeche"] + "");              // 대체코드 대체 가능시 "1" 불가능시 ""
            hjkR.Username = Strings.Trim(dR["jk_username"] + "");            // 구분코드가 기본일때 영업장명 체크
            // AddPct keeps the trimmed text whenever Versioned.IsNumeric accepts it, so "12.5"
            // stays "12.5" with no rounding, unlike the int in jkReadFromDr. Otherwise
            // Conversions.ToString(0) stores "0".
            hjkR.AddPct = Strings.Trim(dR["jk_addpct"] + "");                 // 1일평균사용이하 180일이상
            if (Versioned.IsNumeric(hjkR.AddPct) == false)
            {
                hjkR.AddPct = Conversions.ToString(0);
            }

            // MinusPct follows the same rule: numeric text is kept as it is, and anything else
            // becomes "0".
            hjkR.MinusPct = Strings.Trim(dR["jk_minuspct"] + "");             // 1일평균사용이상 30일이상
            if (Versioned.IsNumeric(hjkR.MinusPct) == false)
            {
                hjkR.MinusPct = Conversions.ToString(0);
            }

            hjkR.Dur = Strings.Trim(dR["jk_dur"] + "");                     // DUR 품목구분
            hjkR.Age = Strings.Trim(dR["jk_age"] + "");                     // 일반명처방목록정보제공품목, 스틱밴드,테이프용,양방에서만산정
            hjkR.ageDanwi = Strings.Trim(dR["jk_agedanwi"] + "");           // 일반명처방목록정보제공품목, 스틱밴드,테이프용,양방에서만산정
            hjkR.Etc1 = Strings.Trim(dR["jk_etc1"] + "");                  // ^여분
            hjkR.Etc2 = Strings.Trim(dR["jk_etc2"] + "");                  // ^여분
            hjkR.Etc3 = Strings.Trim(dR["jk_etc3"] + "");                  // ^여분
            // Same allowed set and "0" fallback as in jkReadFromDr; these codes are plain trimmed
            // text, so the comparison sees exactly the column text.
            switch (Strings.Trim(hjkR.boGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    hjkR.boGu = "0";
                    break;
            }

            switch (Strings.Trim(hjkR.jbGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    hjkR.jbGu = "0";
                    break;
            }

            switch (Strings.Trim(hjkR.sjGu))
            {
                case "1":
                case "3":
                case "4":
                case "5":
                case "6":
                case "A":
                case "B":
                    break;
                default:
                    hjkR.sjGu = "0";
                    break;
            }

            return hjkR;
        }
    }
}
