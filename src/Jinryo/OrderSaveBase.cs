/*
 * Builds and writes the rows for saving one order: lookups fill the inherited wj, bh and it
 * fields, SetStructJr and SetJyStruct turn them and the order in data into jr and jy records, and
 * the Save methods write those plus ch, ptlist, md, gd and sd rows. Keys pass from step to step,
 * so order matters: SetStructJr reads wj, bh and it, SaveJr sets jr.Auto for the jy, ch and gd
 * rows, and SaveJy sets jy.Auto for SaveCh and SaveMd. SaveJr and SaveJy insert only when no live
 * row matches their filter, so a repeated save adds no second row.
 */
using cspCalculateStructure;
using cspModels;
using cspRepositories;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;

namespace lanviNix.Jinryo
{
    /// <summary>
    /// Abstract and without fields of its own: every method reads and writes the visit key, the
    /// data object and the jr, jy, wj, bh and it records inherited from OrderCommon, so a value set
    /// by one method is what the next one reads.
    /// </summary>
    public abstract class OrderSaveBase : OrderCommon
    {
        /// <summary>
        /// Hands every argument to OrderCommon unchanged; nothing is loaded here, so the record
        /// fields stay as the base sets them until the SetStruct methods run.
        /// </summary>
        public OrderSaveBase(OrderLocation loc, object data, cspVarSetup.clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, string ysCode, string EMRSignAuto) : base(loc, data, mUsrR, saup, ymd, chart, weibgu, yuhyung, jinchal, ysCode, EMRSignAuto)
        {
        }

        /// <summary>
        /// Filter fragment that starts with AND and is appended after WHERE 1=1. It matches a live
        /// jy row (jy_dc not '1') of this visit with this ysCode and a jy_etc12 equal to the auto
        /// member of data, read by late binding, so data must expose auto or the access throws.
        /// SetJyStruct copies the same data.auto into Etc12 and SaveJy stores it in jy_etc12, which
        /// is what lets a second save of the same order find the first row. As a property it is
        /// rebuilt from the current field values on every read.
        /// </summary>
        protected string JyWhereQuery =>
            $"\r\nAND jy_saup = '{this.saup}' \r\nAND jy_weibgu = '{this.weibgu}' \r\nAND jy_chart = '{this.chart}' \r\nAND jy_yuhyung = '{this.yuhyung}' \r\nAND jy_jinchal = '{this.jinchal}' \r\nAND jy_ymd = '{this.ymd}' \r\nAND jy_yscode = '{this.ysCode}'\r\nAND jy_etc12 = '{NewLateBinding.LateGet(this.data, null, "auto", new object[0], null, null, null)}' \r\nAND jy_dc <> '1'";

        /// <summary>
        /// The same visit key for jr rows, without the order code: SaveJr tests it for an existing
        /// live row and SetJrStruct_Reload fetches that row with it. It reads the class fields
        /// rather than this.jr, so the two must describe the same visit, which SetStructJr keeps by
        /// copying them; a yuhyung filled later by SetYuhyungIfNotExists is picked up because the
        /// string is built on each read.
        /// </summary>
        protected string JrWhereQuery =>
            $"\r\nAND jr_saup = '{this.saup}' \r\nAND jr_weibgu = '{this.weibgu}' \r\nAND jr_chart = '{this.chart}' \r\nAND jr_yuhyung = '{this.yuhyung}' \r\nAND jr_jinchal = '{this.jinchal}' \r\nAND jr_ymd = '{this.ymd}' \r\nAND jr_dc <> '1' ";

        private bool IsGonghyu =>
            GhData.GetList("1", $"AND gh_ymd = '{this.ymd}' AND gh_saup = '00'").Count > 0;

        protected void SetStructWj()
        {
            // Reads one row by chart with only the listed columns, wj_jumin passed through
            // modCommon.Decryptsql; any wj member read later (suname, sex, birthday, jumin and
            // mansung in SetStructJr, SaveMd and the gd record of SaveGd) has to be in this list.
            this.wj = WjData.GetModel(this.chart, $"wj_suname, wj_sex, wj_birthday, wj_mansung, wj_enctype, {modCommon.Decryptsql("wj_jumin", "wj_jumin")}", null, false);
        }

        protected void SetStructBh()
        {
            // Takes the bh row for chart as of ymd, as GetModel_LastYmd chooses it, with only the
            // five columns SetStructJr copies; okymd is used only as SisulKiho when yuhyung is
            // '05'.
            this.bh = BhData.GetModel_LastYmd(this.chart, this.ymd, "bh_saupkiho, bh_jungno, bh_piboname, bh_jongbl, bh_okymd");
        }

        protected void SetStructJr()
        {
            // Builds a fresh jr record from the class fields and the wj, bh and it records, so
            // SetStructWj, SetStructBh and SetStructIt (which loads it only for weibgu '1') must
            // run first; Auto is not set here. Dd is characters 7 and 8 of the yyyyMMdd ymd, Time
            // the current HHmm, and an empty it.gongsang becomes '0'. Age keeps only what
            // Conversion.Val reads from the first three characters of AgeCalculate's result: a
            // result starting with '45' followed by a non-digit gives 45.
            clsCalculateStructure.jrRecord record = new clsCalculateStructure.jrRecord
            {
                Saup = this.saup,
                Weibgu = this.weibgu,
                Chart = this.chart,
                Yuhyung = this.yuhyung,
                Jinchal = this.jinchal,
                Dd = Strings.Mid(this.ymd, 7, 2),
                Ymd = this.ymd,
                Chojae = "1",
                Yewe = "*",
                Time = Strings.Format(DateTime.Now, "HHmm"),
                Gongsang = (Operators.CompareString(this.it.gongsang, "", false) != 0) ? this.it.gongsang : "0",
                Chongto = 0,
                Gigan = 0,
                ChkTime = "0",
                Username = this.mUsrR.ID,
                Suname = this.wj.suname,
                Sex = this.wj.sex,
                Age = (int)Math.Round(Conversion.Val(Strings.Left(modCommon.AgeCalculate(this.ymd, this.wj.birthday),3))),
                sjHuhyu = "0",
                sjGubun = "0",
                Stat = "0",
                Simsa = "0",
                Gongdong = "0",
                Jr1 = "0",
                Jr2 = "0",
                Jr3 = "0",
                Jr4 = "0",
                Np = "0",
                Jumin = this.wj.jumin,
                SaupKiho = this.bh.saupkiho,
                Jungno = this.bh.jungno,
                Piboname = this.bh.piboname,
                Jongbl = this.bh.jongbl,
                Kwamok = modCommon.KwamokSeek(modCommon.myCon, this.jinchal, this.ymd),
                Etc3 = "2",
                Etc4 = "4",
                Etc12 = "0",
                birthDay = this.wj.birthday,
                SisulKiho = (Operators.CompareString(this.yuhyung, "05", false) == 0) ? this.bh.okymd : ""
            };
            // Only for weibgu '2' is Chojae worked out by clsJinryo.ChojaeCheck from the visit
            // key, Kwamok and wj.mansung; every other weibgu keeps the fixed '1'. Kwamok must
            // already be filled, which is why this runs after the initializer.
            if (Operators.CompareString(record.Weibgu, "2", false) == 0)
            {
                record.Chojae = clsJinryo.ChojaeCheck(record.Saup, record.Chart, record.Ymd, record.Weibgu, record.Yuhyung, record.Kwamok, this.wj.mansung, "jr", modCommon.WSREC.JinryoDir, record.Time, false);
            }
            this.jr = record;
        }

        protected void SetStructIt()
        {
            // Only weibgu '1' loads it; for any other weibgu it, it.bscode and yuhyung stay as
            // they were, and SaveMd and SaveGd later read it.bscode, it.fymd and it.teymd from
            // that.
            if (Operators.CompareString(this.weibgu, "1", false) == 0)
            {
                // Picks the it row for chart whose range holds ymd: it_ibymd on or before ymd and
                // it_teymd either empty, counting as no end, or on or after ymd. The comparisons
                // are on strings, which order correctly while both sides are eight-digit yyyyMMdd.
                this.it = ItData.GetModel("it_fymd, it_ibymd, it_teymd, it_gongsang", $"AND it_chart = '{this.chart}' AND it_ibymd <= '{this.ymd}' AND ( it_teymd = '' OR ( it_teymd <> '' AND it_teymd >= '{this.ymd}' ))");
                // bscode comes from a separate lookup through clsIt.getBshData keyed on the row's
                // ibymd, so this line has to follow the query above.
                this.it.bscode = clsIt.getBshData(this.chart, this.ymd, "bsh_bscode", this.it.ibymd);
                // Runs last because SetYuhyungIfNotExists filters on it.ibymd.
                this.SetYuhyungIfNotExists();
            }
        }

        protected void SetYuhyungIfNotExists()
        {
            // A yuhyung passed in is kept; only an empty one is replaced. The new value feeds
            // JrWhereQuery, JyWhereQuery and the jr record, so this has to happen before
            // SetStructJr and the saves.
            if (Operators.CompareString(this.yuhyung, "", false) == 0)
            {
                // The ch row must belong to the same ibymd and have a start and end range holding
                // ymd, an empty ch_endymd meaning no end; only ch_yuhyung is read.
                IchModel model = IchData.GetModel("ch_yuhyung", $"AND ch_chart = '{this.chart}' AND ch_ibymd = '{this.it.ibymd}' AND ch_startymd <= '{this.ymd}' AND ( ch_endymd = '' OR ( ch_endymd <> '' AND ch_endymd >= '{this.ymd}' ))");
                this.yuhyung = model.yuhyung;
            }
        }

        /// <summary>
        /// 처방(jy) 구조체: the order code ysCode as valid on ymd (yj = ys + jk), its unit price, one
        /// unit per visit, tied to the order row through jy_etc12 (data.auto, as JyWhereQuery reads it).
        /// False when the code is unknown or stopped on ymd. notSchedule is applied later, by SaveCh
        /// and SaveGd.
        /// </summary>
        protected bool SetJyStruct(string notSchedule)
        {
            // A null ysCode is treated as empty, which finds no yj row and makes the method return
            // false.
            string code = Escape(this.ysCode ?? "");
            // Only a yj row whose ys_jungji is empty or later than ymd counts; a code stopped on
            // or before ymd gives an empty yj.code.
            YjModel yj = YjData.GetModel("*", $"AND ys_code = '{code}' AND ( ys_jungji = '' OR ys_jungji > '{Escape(this.ymd)}' )", this.hanbang);
            // On false, jy keeps whatever it held before.
            if (Operators.CompareString(yj.code, "", false) == 0)
            {
                return false;
            }
            // ys is read by code alone, without the date filter, for ilto, haesu, yongbup and
            // chamgo.
            YsModel ys = YsData.GetModel("*", $"AND ys_code = '{code}'", this.hanbang);

            // Dup is one above the highest jy_dup of the visit's live jy rows, taken from the jr
            // key, so SetStructJr or a reload must have run: dups 1, 2 and 3 give 4, none gives 1.
            // Danga comes from yj.bodanga; Ilto and Haesu come from ys but fall back to 1 when
            // Conversion.Val reads them as zero or less, and Chongto and OrderChongto are fixed at
            // 1. Etc12 is data.auto, the value JyWhereQuery matches on.
            var record = new clsCalculateStructure.jyRecord
            {
                jrAuto = this.jr.Auto,
                Ymd = this.jr.Ymd,
                Dup = GetJyMaxDup(this.jinryoDB, this.jyTbl, this.jr.Saup, this.jr.Ymd, this.jr.Chart, this.jr.Weibgu, this.jr.Yuhyung, this.jr.Jinchal) + 1,
                ysCode = yj.code,
                Myung = yj.kormyung,
                Gu = "0",
                Wecode = "",
                hCode = yj.hcode,
                mCode = yj.mcode,
                Danga = Conversion.Val(yj.bodanga),
                Ilto = Conversion.Val(ys.ilto) > 0 ? Conversion.Val(ys.ilto) : 1,
                Haesu = Conversion.Val(ys.haesu) > 0 ? Conversion.Val(ys.haesu) : 1,
                Chongto = 1,
                Yongbup = ys.yongbup,
                Simya = "0",
                Extendcode = "",
                Gumsaymd = "",
                Changeymd = "",
                gsChk = "0",
                Username = this.mUsrR.ID,
                Giwang = "",
                dpGubun = "",
                dpCode = "",
                SutakKiho = "",
                Send = "0",
                bCode = "",
                jCode = "",
                Chamgo = ys.chamgo,
                Bs = "0",
                ybChasu = "",
                Jy6 = "", Jy7 = "", Jy8 = "", Jy10 = "", Jy11 = "",
                OrderDay = this.jr.Ymd,
                OrderChongto = 1,
                TewonYak = "",
                inCert = "",
                Etc12 = Conversions.ToString(NewLateBinding.LateGet(this.data, null, "auto", new object[0], null, null, null)),
                orderNumber = ""
            };
            // Kumak is the product rounded by Math.Round, which takes halves to the even
            // neighbour: danga 1500 with ilto 2 and haesu 3 gives 9000, and a product of 1234.5
            // gives 1234.
            record.Kumak = Math.Round(record.Danga * record.Ilto * record.Haesu * record.Chongto);
            this.jy = record;
            return true;
        }

        /// <summary>
        /// 수납대기(sd) 저장: the visit's order total (jy_kumak; 비급여 = jy_gu '2') less what the
        /// patient already paid that day (TryGetSunabKuamk), rounded by KumakRound, written to the
        /// visit's sd row (SdData.Insert upserts). A row already received keeps its sunapchk.
        /// </summary>
        protected void SaveSd()
        {
            // Called outside Save(), the visit's key is not set yet: it is read back from its row.
            if (this.jr.Auto == 0) this.SetJrStruct_Reload();
            // The sums run in SQL over every live jy row linked by jy_jrauto, including orders
            // saved earlier for the visit, and IFNULL turns an empty set into 0 for both values.
            dynamic sums = modCommon.DpQueryFirst<dynamic>(modCommon.myCon, $@"
SELECT IFNULL(SUM(jy_kumak), 0) AS chong, IFNULL(SUM(IF(jy_gu = '2', jy_kumak, 0)), 0) AS bigup FROM {this.jyTbl}
WHERE jy_jrauto = @jrAuto AND jy_dc <> '1' ", new { jrAuto = this.jr.Auto }, this.jinryoDB);
            decimal chong = Conversions.ToDecimal(sums.chong);
            decimal bigup = Conversions.ToDecimal(sums.bigup);

            decimal sunab = decimal.Zero;
            // With no payment record for the day the try returns false and leaves sunab at zero,
            // so the whole total chong, bigup included, is rounded by SnRound and becomes the
            // amount due.
            if (!this.TryGetSunabKuamk(chong, bigup, ref sunab))
            {
                sunab = new decimal(this.SnRound(Convert.ToDouble(chong)));
            }

            // The sd row is located by the visit key held in jr, not by the class fields.
            string where = $@"
AND sd_saup = '{Escape(this.jr.Saup)}' AND sd_weibgu = '{Escape(this.jr.Weibgu)}' AND sd_chart = '{Escape(this.jr.Chart)}'
AND sd_yuhyung = '{Escape(this.jr.Yuhyung)}' AND sd_jinchal = '{Escape(this.jr.Jinchal)}' AND sd_ymd = '{Escape(this.jr.Ymd)}' ";
            // Only sd_sunapchk is read; an empty or null value is written back as '0', any other
            // value as it stands.
            SdModel old = SdData.GetModel("sd_sunapchk", where);

            // sunapkumak is the rounded amount due, boninkumak is chong less bigup (30000 with
            // 5000 bigup gives 25000), chungkumak is always 0 and time is the current HH:mm:ss.
            SdModel sd = new SdModel
            {
                saup = this.jr.Saup,
                weibgu = this.jr.Weibgu,
                chart = this.jr.Chart,
                yuhyung = this.jr.Yuhyung,
                jinchal = this.jr.Jinchal,
                ymd = this.jr.Ymd,
                time = Strings.Format(DateTime.Now, "HH:mm:ss"),
                sunapchk = string.IsNullOrEmpty(old.sunapchk) ? "0" : old.sunapchk,
                sunapkumak = Convert.ToDouble(sunab),
                boninkumak = Convert.ToDouble(decimal.Subtract(chong, bigup)),
                username = this.mUsrR.ID,
                chongkumak = Convert.ToDouble(chong),
                chungkumak = 0,
                bigupkumak = Convert.ToDouble(bigup),
                suname = this.jr.Suname,
                jumin = this.jr.Jumin,
                kwamok = this.jr.Kwamok,
                etc1 = "", etc2 = "", etc3 = "", duty = "",
                etc4 = "", etc5 = "", etc6 = "", etc7 = "", etc8 = "", etc9 = "", etc10 = ""
            };
            SdData.Insert(sd);
        }

        protected bool SetJrStruct_Reload()
        {
            bool found;
            // Reads all columns of the row JrWhereQuery finds, from the database named by
            // WSREC.JinryoDir followed by jr.Saup, so jr.Saup must hold the visit's saup even
            // before a reload.
            clsCalculateStructure.jrRecord record = JrData.GetModel(modCommon.WSREC.JinryoDir + this.jr.Saup, jrTbl, $"*, {modCommon.Decryptsql("jr_jumin", "jr_jumin")}", this.JrWhereQuery);
            // An Auto of 0 is how GetModel reports no row; jr is then left untouched and false is
            // returned.
            if (record.Auto == 0d)
            {
                found = false;
            }
            else
            {
                // Jumin goes through DecryptValue with the row's encType, then the stored record
                // replaces jr wholesale, so anything in the old jr that the table does not hold is
                // dropped.
                record.Jumin = modCommon.DecryptValue(record.Jumin, record.encType);
                this.jr = record;
                found = true;
            }
            return found;
        }

        protected void SaveJr()
        {
            // One statement chooses between insert and lookup: when no live row matches
            // JrWhereQuery it REPLACEs a new row and returns no result set, otherwise it only
            // selects the existing jr_auto. jumin is sent through Encryptsql, jr_enctype takes
            // WSREC.Setup237, jr_indate the server time as yyyyMMddHHmmss, jr_insign EMRSignAuto,
            // and jr_dc is fixed at '0'. The existence test uses the class fields while the values
            // come from jr, so both must describe the same visit.
            string cmd = string.Format(" \r\nIF EXISTS(SELECT 1 FROM {0} WHERE 1=1 {1}) = 0 THEN\r\n    REPLACE INTO {2}(\r\n      jr_auto, jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal,\r\n      jr_dd, jr_ymd, jr_chojae, jr_yewe, jr_time, jr_jy, \r\n      jr_gongje, jr_gongsang, jr_toyak, jr_chong, jr_bon, jr_chung,\r\n      jr_bigupyeo, jr_gyobu, jr_chongto, jr_gigan, jr_chktime, jr_username,\r\n      jr_suname, jr_jumin, jr_sex, jr_age, jr_saupkiho, jr_jungno,\r\n      jr_piboname, jr_jongbl, jr_kwamok, jr_sisulkiho, jr_sjhuhyu, jr_sjgubun,\r\n      jr_stat, jr_simsa, jr_gongdong, jr_caltext, jr_etc1, jr_etc2,\r\n      jr_etc3, jr_etc4, jr_etc5, jr_dc, jr_vcode, jr_np, \r\n      jr_disnumber, jr_techongto, jr_indate, jr_docdate, jr_update, jr_dcdate,\r\n      jr_docuser, jr_upuser, jr_dcuser, jr_insign, jr_docsign, jr_upsign,\r\n      jr_dcsign, jr_incert, jr_doccert, jr_upcert, jr_dccert, jr_etc6,\r\n      jr_etc7, jr_etc8, jr_etc9, jr_etc10, jr_etc11, jr_etc12,\r\n      jr_etc13, jr_etc14, jr_etc15, jr_enctype, jr_birthday \r\n    ) VALUES ( \r\n      {3} , '{4}', '{5}', '{6}', '{7}', '{8}', \r\n      '{9}', '{10}', '{11}', '{12}', '{13}', '{14}',\r\n      '{15}', '{16}', {17}, {18}, {19}, {20}, \r\n      {21}, {22}, {23}, {24}, '{25}', '{26}',\r\n      '{27}', {28}, '{29}', {30}, '{31}', '{32}', \r\n      '{33}', '{34}', '{35}', '{36}', '{37}', '{38}',\r\n      '{39}', '{40}', '{41}', '{42}', '{43}', '{44}', \r\n      '{45}', '{46}', '{47}', '0', '{48}', '{49}',\r\n      '{50}', {51}, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '', '', '',\r\n      '', '', '', '{52}', NULL, NULL, \r\n      NULL, '{53}', '', '', '', '',\r\n      '', '', '', '', '', '',\r\n      '', '', '', '{54}', '{55}' \r\n    );\r\nELSE\r\n    SELECT jr_auto FROM {56} WHERE 1=1 {57};\r\nEND IF", (object)this.jrTbl, (object)this.JrWhereQuery, (object)this.jrTbl, this.jr.Auto, this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Jinchal, this.jr.Dd, this.jr.Ymd, this.jr.Chojae, this.jr.Yewe, this.jr.Time, this.jr.Jy, this.jr.Gongje, this.jr.Gongsang, this.jr.Toyak, this.jr.Chong, this.jr.Bon, this.jr.Chung, this.jr.Bigub, this.jr.Gyobu, this.jr.Chongto, this.jr.Gigan, this.jr.ChkTime, this.jr.Username, this.jr.Suname, modCommon.Encryptsql(this.jr.Jumin), this.jr.Sex, this.jr.Age, this.jr.SaupKiho, this.jr.Jungno, this.jr.Piboname, this.jr.Jongbl, this.jr.Kwamok, this.jr.SisulKiho, this.jr.sjHuhyu, this.jr.sjGubun, this.jr.Stat, this.jr.Simsa, this.jr.Gongdong, this.jr.Caltext, this.jr.Etc1, this.jr.Etc2, this.jr.Etc3, this.jr.Etc4, this.jr.Etc5, this.jr.Vcode, this.jr.Np, this.jr.disNumber, this.jr.teChongto, this.EMRSignAuto, this.jr.inCert, modCommon.WSREC.Setup237, this.jr.birthDay, this.jrTbl, this.JrWhereQuery);
            DataTable table = modCommon.My_SELECT(modCommon.myCon, cmd, this.jinryoDB);
            // A returned row means the visit was saved before: jr is replaced by the stored row
            // and only jr_etc3 and jr_etc4 are recomputed by clsPA.jrPickupedSeek and written
            // back, so the rest of the newly built jr record is not written.
            if (table.Rows.Count > 0)
            {
                if (this.SetJrStruct_Reload())
                {
                    clsPA.jrPickupedSeek(false, this.jinryoDB, this.jr.Auto, this.jr.Chart, this.jr.Ymd, ref this.jr.Etc3, ref this.jr.Etc4);
                    cmd = string.Format("UPDATE {0} SET jr_etc3 = '{1}', jr_etc4 = '{2}' WHERE jr_auto = {3} ", this.jrTbl, this.jr.Etc3, this.jr.Etc4, this.jr.Auto);
                    modCommon.My_EXECUTE(modCommon.myCon, cmd, this.jinryoDB);
                }
            }
            else
            {
                // No result set means the REPLACE ran, and the new key comes from
                // clsMysql.getInsertID; later saves store it as jy_jrauto, ch_jrauto and
                // gd_jrauto.
                this.jr.Auto = clsMysql.getInsertID();
            }
            table.Dispose();
        }

        /// <summary>
        /// Takes Dcyul percent off Kumak and puts the amount taken into DcKum: Kumak 10000 at 30
        /// gives DcKum 3000 and Kumak 7000. A rate above 100 is held at 100, so the whole amount
        /// moves to DcKum and Kumak becomes 0; a rate of 0 or less changes neither reference.
        /// </summary>
        private void DisCount(int Dcyul, ref double Kumak, ref double DcKum)
        {
            if (Dcyul > 0)
            {
                if (Dcyul > 100)
                {
                    Dcyul = 100;
                }
                DcKum = Kumak * ((double)Dcyul / 100.0);
                Kumak -= DcKum;
            }
        }

        /// <summary>
        /// Rounds by the code in WSREC.KumakRound, compared after trimming and upper-casing: codes
        /// starting '010' pass 1 and codes starting '100' pass 2 as the digit count to
        /// modCommon.Round, and the last letter picks the mode, N for '-', Y for '+' and R for an
        /// empty mode. Any other code, an empty one included, returns the amount unchanged.
        /// </summary>
        private double SnRound(double Sunab)
        {
            double result;
            if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "010N", false) == 0)
            {
                // modCommon.Round takes its arguments by reference, so each branch copies them
                // into locals first; only the returned value is kept.
                float Xinja = (float)Sunab;
                short digits = 1;
                bool enabled = true;
                string mode = "-";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            else if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "100N", false) == 0)
            {
                float Xinja = (float)Sunab;
                short digits = 2;
                bool enabled = true;
                string mode = "-";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            else if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "010Y", false) == 0)
            {
                float Xinja = (float)Sunab;
                short digits = 1;
                bool enabled = true;
                string mode = "+";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            else if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "100Y", false) == 0)
            {
                float Xinja = (float)Sunab;
                short digits = 2;
                bool enabled = true;
                string mode = "+";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            else if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "010R", false) == 0)
            {
                float Xinja = (float)Sunab;
                short digits = 1;
                bool enabled = true;
                string mode = "";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            else if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WSREC.KumakRound)), "100R", false) == 0)
            {
                float Xinja = (float)Sunab;
                short digits = 2;
                bool enabled = true;
                string mode = "";
                Sunab = modCommon.Round(ref Xinja, ref digits, ref enabled, ref mode);
            }
            result = Sunab;
            return result;
        }

        /// <summary>
        /// Works out the amount still due when SnRepository has a payment record for the visit's
        /// day: with no record it returns false and leaves sunab alone, with one it sets sunab and
        /// returns true. SaveSd passes the visit's total as yongsuKum and its bigup sum as
        /// bigupKumak. Three paths follow: something already paid with wj etc1 '1', something paid
        /// with any other etc1, and nothing paid yet.
        /// </summary>
        private bool TryGetSunabKuamk(decimal yongsuKum, decimal bigupKumak, ref decimal sunab)
        {
            bool result;
            SnModel2 sun = SnRepository.GetOneDayKuamk(this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Ymd, this.jr.Jinchal);
            if (sun == null)
            {
                result = false;
            }
            else
            {
                decimal cash = new decimal(sun.Cash);
                decimal card = new decimal(sun.Card);
                decimal misu = new decimal(sun.Misukumak);
                decimal dcKumak = new decimal(sun.Dckumak);
                decimal cashYong = new decimal(sun.Cashyongkumak);
                decimal bigup = new decimal(sun.Bigupkumak);
                // The wj row is read again by jr.Chart with all columns, for etc1, ibdc and wedc.
                WjModel model = WjData.GetModel(this.jr.Chart, " * ", null, false);
                // paid counts cash, card, misu, the discount already given and cashYong; only when
                // their sum is above zero is anything subtracted.
                if (Decimal.Compare(decimal.Add(decimal.Add(decimal.Add(decimal.Add(cash, card), misu), dcKumak), cashYong), decimal.Zero) > 0)
                {
                    if (Operators.CompareString(Strings.Trim(model.etc1), "1", false) == 0)
                    {
                        // With etc1 '1' the whole total is set against the whole payment: total
                        // 20000 and paid 12000 leave 8000 before any discount.
                        decimal paid = decimal.Add(decimal.Add(decimal.Add(decimal.Add(cash, card), misu), dcKumak), cashYong);
                        decimal remain = yongsuKum;
                        remain = decimal.Subtract(remain, paid);
                        // In every path the rate comes from ibdc for weibgu '1' and from wedc for
                        // any other weibgu, and applies only when the field is non-empty and
                        // numeric; Conversions.ToInteger rounds a rate such as 12.5 to 12.
                        if (Operators.CompareString(Strings.Trim(this.jr.Weibgu), "1", false) == 0)
                        {
                            if (Operators.CompareString(Strings.Trim(model.ibdc), "", false) != 0 && Versioned.IsNumeric(model.ibdc))
                            {
                                decimal dcRate = new decimal(Conversions.ToInteger(model.ibdc));
                                int Dcyul = Convert.ToInt32(dcRate);
                                double Kumak = Convert.ToDouble(remain);
                                double DcKum = Convert.ToDouble(sunab);
                                // DcKum comes back into sunab, but sunab is overwritten by remain
                                // right after, so only the reduced remain carries on: 8000 at 10
                                // percent leaves 7200.
                                this.DisCount(Dcyul, ref Kumak, ref DcKum);
                                sunab = new decimal(DcKum);
                                remain = new decimal(Kumak);
                            }
                        }
                        else if (Operators.CompareString(Strings.Trim(model.wedc), "", false) != 0 && Versioned.IsNumeric(model.wedc))
                        {
                            decimal dcRate = new decimal(Conversions.ToInteger(model.wedc));
                            int Dcyul = Convert.ToInt32(dcRate);
                            double Kumak = Convert.ToDouble(remain);
                            double DcKum = Convert.ToDouble(sunab);
                            this.DisCount(Dcyul, ref Kumak, ref DcKum);
                            sunab = new decimal(DcKum);
                            remain = new decimal(Kumak);
                        }
                        sunab = remain;
                        // An overpayment, a negative sunab, is cut by the discount already given:
                        // -3000 with dcKumak 5000 becomes 0, and -8000 with dcKumak 5000 becomes
                        // -3000.
                        if (Decimal.Compare(sunab, decimal.Zero) < 0 && Decimal.Compare(dcKumak, decimal.Zero) > 0)
                        {
                            if (Decimal.Compare(decimal.Negate(sunab), dcKumak) > 0)
                            {
                                sunab = decimal.Add(sunab, dcKumak);
                            }
                            else
                            {
                                sunab = default(decimal);
                            }
                        }
                        // A positive amount goes to SnRound as it is; zero or a negative amount is
                        // rounded by its size and the sign put back, so refunds follow the same
                        // rounding rule.
                        if (Decimal.Compare(sunab, decimal.Zero) > 0)
                        {
                            sunab = new decimal(SnRound(Convert.ToDouble(sunab)));
                        }
                        else
                        {
                            sunab = new decimal(-SnRound(Convert.ToDouble(decimal.Negate(sunab))));
                        }
                    }
                    else
                    {
                        // Here bigup is kept out of both sides: the payment loses the bigup
                        // already paid and the total loses bigupKumak, so the discount below
                        // touches only the rest.
                        decimal paid = decimal.Subtract(decimal.Add(decimal.Add(decimal.Add(decimal.Add(cash, card), misu), dcKumak), cashYong), bigup);
                        decimal remain = decimal.Subtract(yongsuKum, bigupKumak);
                        remain = decimal.Subtract(remain, paid);
                        if (Operators.CompareString(this.jr.Weibgu, "1", false) == 0)
                        {
                            if (Operators.CompareString(Strings.Trim(model.ibdc), "", false) != 0 && Versioned.IsNumeric(model.ibdc))
                            {
                                decimal dcRate = new decimal(Conversions.ToInteger(model.ibdc));
                                int Dcyul = Convert.ToInt32(dcRate);
                                double Kumak = Convert.ToDouble(remain);
                                double DcKum = Convert.ToDouble(sunab);
                                this.DisCount(Dcyul, ref Kumak, ref DcKum);
                                sunab = new decimal(DcKum);
                                remain = new decimal(Kumak);
                            }
                        }
                        else if (Operators.CompareString(Strings.Trim(model.wedc), "", false) != 0 && Versioned.IsNumeric(model.wedc))
                        {
                            decimal dcRate = new decimal(Conversions.ToInteger(model.wedc));
                            int Dcyul = Convert.ToInt32(dcRate);
                            double Kumak = Convert.ToDouble(remain);
                            double DcKum = Convert.ToDouble(sunab);
                            this.DisCount(Dcyul, ref Kumak, ref DcKum);
                            sunab = new decimal(DcKum);
                            remain = new decimal(Kumak);
                        }
                        // The bigup not yet paid is added back after the discount: total 20000
                        // with bigupKumak 5000 and a payment of 10000 of which 2000 was bigup
                        // gives remain 15000 - 8000 = 7000 plus 5000 - 2000 = 3000, so 10000; with
                        // weibgu other than '1' and a wedc of 10 it becomes 6300 + 3000 = 9300.
                        decimal bigupDiff = decimal.Subtract(bigupKumak, bigup);
                        sunab = decimal.Add(remain, bigupDiff);
                        if (Decimal.Compare(sunab, decimal.Zero) < 0 && Decimal.Compare(dcKumak, decimal.Zero) > 0)
                        {
                            if (Decimal.Compare(decimal.Negate(sunab), dcKumak) > 0)
                            {
                                sunab = decimal.Add(sunab, dcKumak);
                            }
                            else
                            {
                                sunab = default(decimal);
                            }
                        }
                        if (Decimal.Compare(sunab, decimal.Zero) > 0)
                        {
                            sunab = new decimal(SnRound(Convert.ToDouble(sunab)));
                        }
                        else
                        {
                            sunab = new decimal(-SnRound(Convert.ToDouble(decimal.Negate(sunab))));
                        }
                    }
                }
                else
                {
                    // Nothing paid yet: for etc1 other than '1' the bigup part is set aside, the
                    // rate applied to the rest and the bigup part added back, so total 20000 with
                    // bigup 5000 at 20 percent gives 12000 + 5000 = 17000, while etc1 '1'
                    // discounts the whole to 16000.
                    decimal remain = yongsuKum;
                    if (Operators.CompareString(Strings.Trim(model.etc1), "1", false) != 0)
                    {
                        remain = decimal.Subtract(yongsuKum, bigupKumak);
                    }
                    if (Operators.CompareString(this.jr.Weibgu, "1", false) == 0)
                    {
                        if (Operators.CompareString(Strings.Trim(model.ibdc), "", false) != 0 && Versioned.IsNumeric(model.ibdc))
                        {
                            decimal dcRate = new decimal(Conversions.ToInteger(model.ibdc));
                            int Dcyul = Convert.ToInt32(dcRate);
                            double Kumak = Convert.ToDouble(remain);
                            double DcKum = Convert.ToDouble(sunab);
                            this.DisCount(Dcyul, ref Kumak, ref DcKum);
                            sunab = new decimal(DcKum);
                            remain = new decimal(Kumak);
                        }
                    }
                    else if (Operators.CompareString(Strings.Trim(model.wedc), "", false) != 0 && Versioned.IsNumeric(model.wedc))
                    {
                        decimal dcRate = new decimal(Conversions.ToInteger(model.wedc));
                        int Dcyul = Convert.ToInt32(dcRate);
                        double Kumak = Convert.ToDouble(remain);
                        double DcKum = Convert.ToDouble(sunab);
                        this.DisCount(Dcyul, ref Kumak, ref DcKum);
                        sunab = new decimal(DcKum);
                        remain = new decimal(Kumak);
                    }
                    if (Operators.CompareString(Strings.Trim(model.etc1), "1", false) != 0)
                    {
                        remain = decimal.Add(remain, bigupKumak);
                    }
                    sunab = remain;
                    // Unlike the paid paths there is no sign handling here; the amount goes to
                    // SnRound as it is.
                    sunab = new decimal(SnRound(Convert.ToDouble(sunab)));
                }
                result = true;
            }
            return result;
        }

        protected long SaveJy()
        {
            // Same insert-or-skip statement as SaveJr, tested with JyWhereQuery: a live row for
            // this visit, ysCode and data.auto makes it return SELECT 0 and insert nothing.
            // jy_auto is sent as NULL, and the visit columns come from jr with jy_jrauto set to
            // jr.Auto. Several columns take other members: jy_etc1 gets Jy10, jy_etc2 the server
            // time, jy_etc3 a single space, jy_etc4 Jy6, Jy7 and Jy8 joined, jy_etc5 Jy11,
            // jy_insign EMRSignAuto, jy_incert inCert and jy_etc12 Etc12.
            string cmd = string.Format("\r\nIF EXISTS(SELECT 1 FROM {0} WHERE 1=1 {1}) = 0 THEN\r\n    REPLACE INTO {2}(\r\n    jy_auto, jy_jrauto, jy_saup, jy_weibgu, jy_chart, jy_yuhyung,\r\n    jy_jinchal, jy_dd, jy_ymd, jy_dup, jy_mcauto, jy_yscode,\r\n    jy_myung, jy_gu, jy_wecode, jy_hcode, jy_mcode, jy_danga,\r\n    jy_jumsu, jy_ilto, jy_haesu, jy_chongto, jy_htoyak, jy_yongbup,\r\n    jy_simya, jy_extendcode, jy_gyobu, jy_kumak, jy_gumymd, jy_changeymd,\r\n    jy_gschk, jy_username, jy_giwang, jy_dpgubun, jy_dpcode, jy_sutakkiho,\r\n    jy_send, jy_bcode, jy_jcode, jy_chamgo, jy_bs, jy_rilto,\r\n    jy_milto, jy_lilto, jy_dilto, jy_bilto, jy_ybchasu, jy_etc1,\r\n    jy_etc2, jy_etc3, jy_etc4, jy_etc5, jy_dc, jy_orderday, \r\n    jy_orderchongto, jy_tewonyak, jy_ogu, jy_owecode, jy_oilto, jy_ohaesu,\r\n    jy_ochongto, jy_oyongbup, jy_osimya, jy_ogonghyu, jy_ostat, jy_ogschk,\r\n    jy_oextendcode, jy_ochamgo, jy_ogiwang, jy_odpgubun, jy_odpcode, jy_osend, \r\n    jy_docdate, jy_dcdate, jy_pudate, jy_actdate, jy_docuser, jy_upuser, \r\n    jy_dcuser, jy_puuser, jy_actuser, jy_insign, jy_docsign, jy_upsign, \r\n    jy_dcsign, jy_pusign, jy_actsign, jy_incert, jy_doccert, jy_upcert,\r\n    jy_dccert, jy_pucert, jy_actcert, jy_etc6, jy_etc7, jy_etc8,\r\n    jy_etc9, jy_etc10, jy_etc11, jy_etc12, jy_etc13, jy_etc14,\r\n    jy_etc15, jy_ordernumber \r\n    ) VALUES ( \r\n    NULL, {3}, '{4}', '{5}', '{6}', '{7}',\r\n    '{8}', '{9}', '{10}', {11}, {12}, '{13}',\r\n    '{14}','{15}', '{16}', '{17}', '{18}', {19}, \r\n    {20}, {21}, {22}, {23}, {24}, '{25}', \r\n    '{26}', '{27}', {28}, {29}, '{30}', '{31}',\r\n    '{32}', '{33}', '{34}', '{35}', '{36}', '{37}',\r\n    '{38}', '{39}', '{40}', '{41}', '{42}', {43},\r\n    {44}, {45}, {46}, {47}, '{48}', '{49}',\r\n    DATE_FORMAT(now(),'%Y%m%d%H%i%s'), ' ', '{50}{51}{52}', '{53}', '0', '{54}',\r\n    {55}, '{56}', '', '', 0, 0,\r\n    0, '', '', '', '', '',\r\n    '', '', '', '', '', '',\r\n    '', '', '', '', '', '',\r\n    '', '', '', '{57}', NULL, NULL,\r\n    NULL, NULL, NULL, '{58}', '', '',\r\n    '', '', '', '', '', '',\r\n    '', '', '', '{59}', '', '',\r\n    '', '{60}'\r\n    );\r\nELSE\r\n    SELECT 0;\r\nEND IF ", this.jyTbl, this.JyWhereQuery, this.jyTbl, this.jr.Auto, this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Jinchal, this.jr.Dd, this.jr.Ymd, this.jy.Dup, this.jy.mcAuto, this.jy.ysCode, this.jy.Myung, this.jy.Gu, this.jy.Wecode, this.jy.hCode, this.jy.mCode, this.jy.Danga, this.jy.Jumsu, this.jy.Ilto, this.jy.Haesu, this.jy.Chongto, this.jy.Htoyak, this.jy.Yongbup, this.jy.Simya, this.jy.Extendcode, this.jy.Gyobu, this.jy.Kumak, this.jy.Gumsaymd, this.jy.Changeymd, this.jy.gsChk, this.jy.Username, this.jy.Giwang, this.jy.dpGubun, this.jy.dpCode, this.jy.SutakKiho, this.jy.Send, this.jy.bCode, this.jy.jCode, this.jy.Chamgo, this.jy.Bs, this.jy.rIlto, this.jy.mIlto, this.jy.lIlto, this.jy.dIlto, this.jy.bIlto, this.jy.ybChasu, this.jy.Jy10, this.jy.Jy6, this.jy.Jy7, this.jy.Jy8, this.jy.Jy11, this.jy.OrderDay, this.jy.OrderChongto, this.jy.TewonYak, this.EMRSignAuto, this.jy.inCert, this.jy.Etc12, this.jy.orderNumber);
            DataTable table = modCommon.My_SELECT(modCommon.myCon, cmd, this.jinryoDB);
            // The SELECT 0 row marks a skip: jy.Auto becomes 0 and so does the return value, and
            // SaveCh then stores that 0 as ch_jyauto.
            if (table.Rows.Count > 0)
            {
                this.jy.Auto = 0.0;
            }
            else
            {
                // After an insert the new key comes from clsMysql.getInsertID, the value SaveCh
                // and SaveMd link to.
                this.jy.Auto = clsMysql.getInsertID();
            }
            table.Dispose();
            return (long) Math.Round(this.jy.Auto);
        }

        /// <summary>
        /// Highest jy_milto among all jy rows of one jr key, cancelled rows included, or 0 when
        /// there are none.
        /// </summary>
        public static int GetJyMaxSeq(string database, string jyTbl, long jrAuto)
        {
            int maxSeq = 0;
            string cmd = $"\r\nSELECT IFNULL(MAX(jy_milto), 0) AS maxseq FROM {jyTbl} \r\nWHERE jy_jrauto = {jrAuto} ";
            DataTable table = modCommon.My_SELECT(modCommon.myCon, cmd, database);
            if (table.Rows.Count > 0)
            {
                maxSeq = Conversions.ToInteger(table.Rows[0]["maxseq"]);
            }
            table.Dispose();
            return maxSeq;
        }

        /// <summary>
        /// Highest jy_dup among the visit's live rows, 0 when none; cancelled rows are skipped, so
        /// with dups 1, 2 and 3 and dup 3 cancelled, SetJyStruct hands out 3 again.
        /// </summary>
        public static int GetJyMaxDup(string database, string jyTbl, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            int maxDup = 0;
            string cmd = string.Format(" \r\nSELECT IFNULL(MAX(jy_dup), 0) AS maxdup FROM {0} \r\nWHERE jy_saup = '{1}' \r\nAND jy_weibgu = '{2}' \r\nAND jy_chart = '{3}' \r\nAND jy_yuhyung = '{4}' \r\nAND jy_jinchal = '{5}' \r\nAND jy_ymd = '{6}' \r\nAND jy_dc <> '1' ", jyTbl, saup, weibgu, chart, yuhyung, jinchal, ymd);
            DataTable table = modCommon.My_SELECT(modCommon.myCon, cmd, database);
            if (table.Rows.Count > 0)
            {
                maxDup = Conversions.ToInteger(table.Rows[0]["maxdup"]);
            }
            table.Dispose();
            return maxDup;
        }

        protected long SaveCh(string notSchedule)
        {
            long Rev = 0L;
            // ilto is jy.Ilto rounded to whole units; it is stored as ch_haesu only when
            // notSchedule is '1'.
            int ilto = (int) Math.Round(this.jy.Ilto);
            // ch_values is the start and end times of data laid out with the 00:00 pattern: sTime
            // '0930' and eTime '1030' give '09:3010:30'. Conversion.Val stops at the first
            // non-digit, and a value of five digits spills into an extra leading digit, 12345
            // giving '123:45'.
            string values = string.Format("{0:00:00}{1:00:00}", Conversion.Val(NewLateBinding.LateGet(this.data, null, "sTime", new object[0], null, null, null)), Conversion.Val(NewLateBinding.LateGet(this.data, null, "eTime", new object[0], null, null, null)));
            // sebugubun is jy.jCode; when that is empty it is characters 3 and 4 of the kt_code
            // KtData returns between '1900' and '2000' with kt_kita '04'. SaveGd later groups ch
            // rows by this value.
            string sebugubun = this.jy.jCode;
            if (Operators.CompareString(sebugubun, "", false) == 0)
            {
                sebugubun = Strings.Mid(KtData.GetModel("kt_code", "AND kt_code >= '1900' AND kt_code <= '2000' AND kt_kita = '04' ", false).code, 3, 2);
            }
            // Writes one ch row into the WSREC.DBDir database, not jinryoDB, with ch_gdauto 0 for
            // SaveGd to fill and ch_gubun '04'; ON DUPLICATE KEY UPDATE replaces every column of a
            // row that clashes on a key. notSchedule '1' sets ch_chk '0', ch_haesu to ilto and
            // ch_joje 1; any other value gives ch_chk '1', ch_haesu 0 and ch_joje 0. ch_dup1 is
            // jy.Dup and ch_dup is always 1.
            string cmd = string.Format("\r\nINSERT {0} SET \r\n  ch_auto = {1}\r\n, ch_gdauto = {2}\r\n, ch_jrauto = {3}\r\n, ch_jyauto = {4}\r\n, ch_saup = '{5}'\r\n, ch_weibgu = '{6}'\r\n, ch_chart = '{7}'\r\n, ch_yuhyung = '{8}'\r\n, ch_jinchal = '{9}'\r\n, ch_ymd = '{10}'\r\n, ch_gubun = '04'\r\n, ch_sebugubun = '{11}'\r\n, ch_jupymd = ''\r\n, ch_dup1 = {12}\r\n, ch_dup = 1\r\n, ch_yscode = '{13}'\r\n, ch_chk = '{14}'\r\n, ch_myung = '{15}'\r\n, ch_ilto = '{16}'\r\n, ch_chongto = '{17}'\r\n, ch_haesu = '{18}'\r\n, ch_gumymd = ''\r\n, ch_subcode = ''\r\n, ch_submyung = ''\r\n, ch_sutakchk = '0'\r\n, ch_jungsang = ''\r\n, ch_values = '{19}'\r\n, ch_mcodegubun = 'J'\r\n, ch_savechk = ''\r\n, ch_yongbup = ''\r\n, ch_chamgo = ''\r\n, ch_username = '{20}'\r\n, ch_dc = '0'\r\n, ch_orderday = '{21}'\r\n, ch_orderchongto = {22}\r\n, ch_oilto = {23}\r\n, ch_ohaesu = {24}\r\n, ch_ochongto = {25}\r\n, ch_oyongbup = '{26}'\r\n, ch_osutak = '0'\r\n, ch_progress = ''\r\n, ch_progressrtf = ''\r\n, ch_indate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')\r\n, ch_acdate = ''\r\n, ch_opdate = ''\r\n, ch_acuser = ''\r\n, ch_opuser = ''\r\n, ch_acsign = NULL\r\n, ch_opsign = NULL\r\n, ch_accert = ''\r\n, ch_opcert = ''\r\n, ch_etc1 = ''\r\n, ch_etc2 = ''\r\n, ch_etc3 = '1'\r\n, ch_etc4 = ''\r\n, ch_etc5 = ''\r\n, ch_etc6 = ''\r\n, ch_etc7 = ''\r\n, ch_etc8 = ''\r\n, ch_etc9 = ''\r\n, ch_etc10 = ''\r\n, ch_ordernumber = '{27}'\r\n, ch_durnumber = '{28}'\r\n, ch_psymedi = '{29}'\r\n, ch_dursend = ''\r\n, ch_etc11 = ''\r\n, ch_etc12 = ''\r\n, ch_etc13 = ''\r\n, ch_etc14 = ''\r\n, ch_etc15 = ''\r\n, ch_addorder = ''\r\n, ch_hcode = '{30}'\r\n, ch_outage = 0\r\n, ch_joje = {31}\r\n, ch_bubcode = ''\r\n, ch_buchk = ''\r\n, ch_buuser = ''\r\n, ch_budate = ''\r\n, ch_etc16 = ''\r\n, ch_etc17 = ''\r\n, ch_etc18 = ''\r\n, ch_etc19 = ''\r\n, ch_etc20 = ''\r\n, ch_jgubun = ''\r\nON DUPLICATE KEY UPDATE\r\nch_auto = VALUES(ch_auto)\r\n,ch_gdauto = VALUES(ch_gdauto)\r\n,ch_jrauto = VALUES(ch_jrauto)\r\n,ch_jyauto = VALUES(ch_jyauto)\r\n,ch_saup = VALUES(ch_saup)\r\n,ch_weibgu = VALUES(ch_weibgu)\r\n,ch_chart = VALUES(ch_chart)\r\n,ch_yuhyung = VALUES(ch_yuhyung)\r\n,ch_jinchal = VALUES(ch_jinchal)\r\n,ch_ymd = VALUES(ch_ymd)\r\n,ch_gubun = VALUES(ch_gubun)\r\n,ch_sebugubun = VALUES(ch_sebugubun)\r\n,ch_jupymd = VALUES(ch_jupymd)\r\n,ch_dup1 = VALUES(ch_dup1)\r\n,ch_dup = VALUES(ch_dup)\r\n,ch_yscode = VALUES(ch_yscode)\r\n,ch_chk = VALUES(ch_chk)\r\n,ch_myung = VALUES(ch_myung)\r\n,ch_ilto = VALUES(ch_ilto)\r\n,ch_chongto = VALUES(ch_chongto)\r\n,ch_haesu = VALUES(ch_haesu)\r\n,ch_gumymd = VALUES(ch_gumymd)\r\n,ch_subcode = VALUES(ch_subcode)\r\n,ch_submyung = VALUES(ch_submyung)\r\n,ch_sutakchk = VALUES(ch_sutakchk)\r\n,ch_jungsang = VALUES(ch_jungsang)\r\n,ch_values = VALUES(ch_values)\r\n,ch_mcodegubun = VALUES(ch_mcodegubun)\r\n,ch_savechk = VALUES(ch_savechk)\r\n,ch_yongbup = VALUES(ch_yongbup)\r\n,ch_chamgo = VALUES(ch_chamgo)\r\n,ch_username = VALUES(ch_username)\r\n,ch_dc = VALUES(ch_dc)\r\n,ch_orderday = VALUES(ch_orderday)\r\n,ch_orderchongto = VALUES(ch_orderchongto)\r\n,ch_oilto = VALUES(ch_oilto)\r\n,ch_ohaesu = VALUES(ch_ohaesu)\r\n,ch_ochongto = VALUES(ch_ochongto)\r\n,ch_oyongbup = VALUES(ch_oyongbup)\r\n,ch_osutak = VALUES(ch_osutak)\r\n,ch_progress = VALUES(ch_progress)\r\n,ch_progressrtf = VALUES(ch_progressrtf)\r\n,ch_indate = VALUES(ch_indate)\r\n,ch_acdate = VALUES(ch_acdate)\r\n,ch_opdate = VALUES(ch_opdate)\r\n,ch_acuser = VALUES(ch_acuser)\r\n,ch_opuser = VALUES(ch_opuser)\r\n,ch_acsign = VALUES(ch_acsign)\r\n,ch_opsign = VALUES(ch_opsign)\r\n,ch_accert = VALUES(ch_accert)\r\n,ch_opcert = VALUES(ch_opcert)\r\n,ch_etc1 = VALUES(ch_etc1)\r\n,ch_etc2 = VALUES(ch_etc2)\r\n,ch_etc3 = VALUES(ch_etc3)\r\n,ch_etc4 = VALUES(ch_etc4)\r\n,ch_etc5 = VALUES(ch_etc5)\r\n,ch_etc6 = VALUES(ch_etc6)\r\n,ch_etc7 = VALUES(ch_etc7)\r\n,ch_etc8 = VALUES(ch_etc8)\r\n,ch_etc9 = VALUES(ch_etc9)\r\n,ch_etc10 = VALUES(ch_etc10)\r\n,ch_ordernumber = VALUES(ch_ordernumber)\r\n,ch_durnumber = VALUES(ch_durnumber)\r\n,ch_psymedi = VALUES(ch_psymedi)\r\n,ch_dursend = VALUES(ch_dursend)\r\n,ch_etc11 = VALUES(ch_etc11)\r\n,ch_etc12 = VALUES(ch_etc12)\r\n,ch_etc13 = VALUES(ch_etc13)\r\n,ch_etc14 = VALUES(ch_etc14)\r\n,ch_etc15 = VALUES(ch_etc15)\r\n,ch_addorder = VALUES(ch_addorder)\r\n,ch_hcode = VALUES(ch_hcode)\r\n,ch_outage = VALUES(ch_outage)\r\n,ch_joje = VALUES(ch_joje)\r\n,ch_bubcode = VALUES(ch_bubcode)\r\n,ch_buchk = VALUES(ch_buchk)\r\n,ch_buuser = VALUES(ch_buuser)\r\n,ch_budate = VALUES(ch_budate)\r\n,ch_etc16 = VALUES(ch_etc16)\r\n,ch_etc17 = VALUES(ch_etc17)\r\n,ch_etc18 = VALUES(ch_etc18)\r\n,ch_etc19 = VALUES(ch_etc19)\r\n,ch_etc20 = VALUES(ch_etc20)\r\n,ch_jgubun = VALUES(ch_jgubun) ", this.chTbl, 0, 0, this.jr.Auto, this.jy.Auto, this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Jinchal, this.jr.Ymd, sebugubun, this.jy.Dup, this.jy.ysCode, (Operators.CompareString(notSchedule, "1", false) == 0) ? "0" : "1", this.jy.Myung, this.jy.Ilto, this.jy.Chongto, (Operators.CompareString(notSchedule, "1", false) == 0) ? ilto : 0, values, this.mUsrR.ID, this.jy.OrderDay, this.jy.OrderChongto, this.jy.pIlto, this.jy.pHaesu, this.jy.pChongto, this.jy.pYongbup, this.jy.orderNumber, this.jy.durNumber, this.jy.jyEtc1, this.jy.hCode, (Operators.CompareString(notSchedule, "1", false) == 0) ? 1 : 0);
            modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir, ref Rev);
            return Rev;
        }

        public object SavePtList(string notSchedule, long chAuto)
        {
            // Both times are today's date from the machine clock, not ymd, joined with the raw
            // sTime and eTime of data, so a save for another day still carries today's yyyyMMdd in
            // front of a time such as 0930.
            object StartTime = Operators.ConcatenateObject(Strings.Format(DateAndTime.Now, "yyyyMMdd"), NewLateBinding.LateGet(this.data, null, "sTime", new object[0], null, null, null));
            object EndTime = Operators.ConcatenateObject(Strings.Format(DateAndTime.Now, "yyyyMMdd"), NewLateBinding.LateGet(this.data, null, "eTime", new object[0], null, null, null));
            long RF = 0L;
            // pl_psauto is data.Auto and pl_chauto the chAuto argument; pl_chk is '0' for
            // notSchedule '1' and '1' otherwise, the same rule SaveCh uses for ch_chk, and
            // pl_opsign is EMRSignAuto. The long RF is returned boxed as object.
            string cmd = string.Format("\r\nINSERT ptlist SET \r\n  pl_auto = 0\r\n, pl_ymd = '{0}'\r\n, pl_chauto = {1}\r\n, pl_psauto = {2}\r\n, pl_dup = 1\r\n, pl_dc = '0'\r\n, pl_chk = '{3}'\r\n, pl_yscode = '{4}'\r\n, pl_myung = '{5}'\r\n, pl_stime = '{6}'\r\n, pl_etime = '{7}'\r\n, pl_pchk = '0'\r\n, pl_progress = ''\r\n, pl_progressrtf = ''\r\n, pl_opdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')\r\n, pl_opuser = '{8}'\r\n, pl_opsign = '{9}'\r\n, pl_opcert = ''\r\n, pl_etc1 = ''\r\n, pl_etc2 = ''\r\n, pl_etc3 = ''\r\n, pl_etc4 = ''\r\n, pl_etc5 = '' ", this.jy.Ymd, chAuto, NewLateBinding.LateGet(this.data, null, "Auto", new object[0], null, null, null), (Operators.CompareString(notSchedule, "1", false) == 0) ? "0" : "1", this.jy.ysCode, this.jy.Myung, StartTime, EndTime, this.mUsrR.ID, this.EMRSignAuto);
            modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir, ref RF);
            return RF;
        }

        protected void SaveMd()
        {
            // Runs only when WSREC.Setup206 is 'Y' in either case; otherwise nothing is written.
            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup206), "Y", false) == 0)
            {
                // An md row already tied to this jy.Auto for the chart and day is left alone, so
                // repeated saves add at most one row.
                MdModel model = MdData.GetModel("md_auto", $"AND md_chart = '{this.chart}' AND md_ymd = '{this.ymd}' AND md_jyauto = {this.jy.Auto}", this.hanbang);
                long Rev = model.auto;
                if (Rev <= 0L)
                {
                    // md_dup is one above the highest md_dup for the chart and day, counting rows
                    // regardless of md_dc, so dups 1 and 2 give 3.
                    int maxDup = OrderSaveBase.GetMdMaxDup(this.jr.Chart, this.jr.Ymd) + 1;
                    // md_ibymd takes it.fymd, md_teymd it.teymd and md_bscode it.bscode, so it
                    // must be loaded; md_nurse and md_user1 get the user's Name while md_username
                    // gets the ID, md_time1 is the stime member of data, and md_etc1 repeats
                    // jy.Myung.
                    string cmd = string.Format("\r\nINSERT md SET \r\n md_auto = 0\r\n, md_saup = '{0}'\r\n, md_chart = '{1}'\r\n, md_ibymd = '{2}'\r\n, md_ymd = '{3}'\r\n, md_dup = {4}\r\n, md_teymd = '{5}'\r\n, md_yuhyung = '{6}'\r\n, md_bscode = '{7}' \r\n, md_jinchal = '{8}'\r\n, md_suname = '{9}'\r\n, md_jumin = '{10}'\r\n, md_nurse = '{11}'\r\n, md_weymd = ''\r\n, md_ilto = '{12}'\r\n, md_haesu = {13}\r\n, md_hcode = '{14}'\r\n, md_mcode = '{15}'\r\n, md_yongbup = '{16}'\r\n, md_chamgo = '{17}'\r\n, md_yscode = '{18}'\r\n, md_chk1 = '1'\r\n, md_user1 = '{19}'\r\n, md_time1 = '{20}'\r\n, md_chk2 = ''\r\n, md_user2 = ''\r\n, md_time2 = ''\r\n, md_chk3 = ''\r\n, md_user3 = ''\r\n, md_time3 = ''\r\n, md_chk4 = ''\r\n, md_user4 = ''\r\n, md_time4 = ''\r\n, md_chk5 = ''\r\n, md_user5 = ''\r\n, md_time5 = ''\r\n, md_chk6 = ''\r\n, md_user6 = ''\r\n, md_time6 = ''\r\n, md_username = '{21}'\r\n, md_jyauto = {22}\r\n, md_etc1 = '{23}'\r\n, md_etc2 = ''\r\n, md_etc3 = ''\r\n, md_etc4 = ''\r\n, md_etc5 = ''\r\n, md_dc = '0'\r\n, md_sign1 = NULL\r\n, md_sign2 = NULL\r\n, md_sign3 = NULL\r\n, md_sign4 = NULL\r\n, md_sign5 = NULL\r\n, md_sign6 = NULL\r\n, md_cert1 = ''\r\n, md_cert2 = ''\r\n, md_cert3 = ''\r\n, md_cert4 = ''\r\n, md_cert5 = ''\r\n, md_cert6 = ''\r\n, md_etc6 = ''\r\n, md_etc7 = ''\r\n, md_etc8 = ''\r\n, md_etc9 = ''\r\n, md_etc10 = ''\r\nON DUPLICATE KEY UPDATE\r\nmd_auto = VALUES(md_auto)\r\n,md_saup = VALUES(md_saup)\r\n,md_chart = VALUES(md_chart)\r\n,md_ibymd = VALUES(md_ibymd)\r\n,md_ymd = VALUES(md_ymd)\r\n,md_dup = VALUES(md_dup)\r\n,md_teymd = VALUES(md_teymd)\r\n,md_yuhyung = VALUES(md_yuhyung)\r\n,md_bscode = VALUES(md_bscode)\r\n,md_jinchal = VALUES(md_jinchal)\r\n,md_suname = VALUES(md_suname)\r\n,md_jumin = VALUES(md_jumin)\r\n,md_nurse = VALUES(md_nurse)\r\n,md_weymd = VALUES(md_weymd)\r\n,md_ilto = VALUES(md_ilto)\r\n,md_haesu = VALUES(md_haesu)\r\n,md_hcode = VALUES(md_hcode)\r\n,md_mcode = VALUES(md_mcode)\r\n,md_yongbup = VALUES(md_yongbup)\r\n,md_chamgo = VALUES(md_chamgo)\r\n,md_yscode = VALUES(md_yscode)\r\n,md_chk1 = VALUES(md_chk1)\r\n,md_user1 = VALUES(md_user1)\r\n,md_time1 = VALUES(md_time1)\r\n,md_chk2 = VALUES(md_chk2)\r\n,md_user2 = VALUES(md_user2)\r\n,md_time2 = VALUES(md_time2)\r\n,md_chk3 = VALUES(md_chk3)\r\n,md_user3 = VALUES(md_user3)\r\n,md_time3 = VALUES(md_time3)\r\n,md_chk4 = VALUES(md_chk4)\r\n,md_user4 = VALUES(md_user4)\r\n,md_time4 = VALUES(md_time4)\r\n,md_chk5 = VALUES(md_chk5)\r\n,md_user5 = VALUES(md_user5)\r\n,md_time5 = VALUES(md_time5)\r\n,md_chk6 = VALUES(md_chk6)\r\n,md_user6 = VALUES(md_user6)\r\n,md_time6 = VALUES(md_time6)\r\n,md_username = VALUES(md_username)\r\n,md_jyauto = VALUES(md_jyauto)\r\n,md_etc1 = VALUES(md_etc1)\r\n,md_etc2 = VALUES(md_etc2)\r\n,md_etc3 = VALUES(md_etc3)\r\n,md_etc4 = VALUES(md_etc4)\r\n,md_etc5 = VALUES(md_etc5)\r\n,md_dc = VALUES(md_dc)\r\n,md_sign1 = VALUES(md_sign1)\r\n,md_sign2 = VALUES(md_sign2)\r\n,md_sign3 = VALUES(md_sign3)\r\n,md_sign4 = VALUES(md_sign4)\r\n,md_sign5 = VALUES(md_sign5)\r\n,md_sign6 = VALUES(md_sign6)\r\n,md_cert1 = VALUES(md_cert1)\r\n,md_cert2 = VALUES(md_cert2)\r\n,md_cert3 = VALUES(md_cert3)\r\n,md_cert4 = VALUES(md_cert4)\r\n,md_cert5 = VALUES(md_cert5)\r\n,md_cert6 = VALUES(md_cert6)\r\n,md_etc6 = VALUES(md_etc6)\r\n,md_etc7 = VALUES(md_etc7)\r\n,md_etc8 = VALUES(md_etc8)\r\n,md_etc9 = VALUES(md_etc9)\r\n,md_etc10 = VALUES(md_etc10) ", this.jr.Saup, this.jr.Chart, this.it.fymd, this.jr.Ymd, maxDup, this.it.teymd, this.jr.Yuhyung, this.it.bscode, this.jr.Jinchal, this.wj.suname, this.wj.jumin, this.mUsrR.Name, this.jy.Ilto, this.jy.Haesu, this.jy.hCode, this.jy.mCode, this.jy.Yongbup, this.jy.Chamgo, this.jy.ysCode, this.mUsrR.Name, NewLateBinding.LateGet(this.data, null, "stime", new object[0], null, null, null), this.mUsrR.ID, this.jy.Auto, this.jy.Myung);
                    modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir, ref Rev);
                    // The log entry is written with Rev as My_EXECUTE set it for this insert.
                    MdData.SaveLog("A", false, Rev);
                }
            }
        }

        /// <summary>
        /// Highest md_dup for one chart and day in the WSREC.DBDir database, 0 when there is none.
        /// </summary>
        public static int GetMdMaxDup(string chart, string ymd)
        {
            int maxDup = 0;
            string cmd = string.Format("\r\nSELECT IFNULL(MAX(md_dup), 0) AS maxdup FROM md\r\nWHERE md_chart = '{0}'\r\nAND md_ymd = '{1}' ", chart, ymd);
            DataTable table = modCommon.My_SELECT(modCommon.myCon, cmd, modCommon.WSREC.DBDir);
            if (table.Rows.Count > 0)
            {
                maxDup = Conversions.ToInteger(table.Rows[0]["maxdup"]);
            }
            table.Dispose();
            return maxDup;
        }

        protected void UpdateJrEtc12()
        {
            // Only a jr_etc12 of '2' is turned into '1', in jr and in the row; SetStructJr builds
            // records with '0', so for such a record this does nothing.
            if (Operators.CompareString(Strings.Trim(this.jr.Etc12), "2", false) == 0)
            {
                this.jr.Etc12 = "1";
                string cmd = string.Format("UPDATE {0} SET jr_etc12 = '{1}' WHERE jr_auto = {2} ", this.jrTbl, this.jr.Etc12, this.jr.Auto);
                modCommon.My_EXECUTE(modCommon.myCon, cmd, this.jinryoDB);
            }
        }

        /// <summary>
        /// Reconciles the gd04 rows of the visit with its ch rows of gubun '04' by mark and sweep:
        /// every live gd row is first flagged gd_etc5 '1', each distinct ch group then inserts a gd
        /// row or updates one, the update clearing the flag, and rows still flagged at the end are
        /// cancelled. With gd rows for sebugubun A and B but ch rows only for A, the B row ends
        /// with gd_dc '1'.
        /// </summary>
        public void SaveGd(string notSchedule)
        {
            string gubun = "04";
            string gdTbl = "gd04";
            string cmd = "";
            // Both filters use the jr key and skip cancelled rows; the helpers below all assign
            // the shared cmd string before executing it.
            string @where = string.Format("\r\nAND ch_saup = '{0}' \r\nAND ch_weibgu = '{1}' \r\nAND ch_chart = '{2}' \r\nAND ch_yuhyung = '{3}' \r\nAND ch_jinchal = '{4}' \r\nAND ch_ymd = '{5}' \r\nAND ch_gubun = '{6}' \r\nAND ch_dc <> '1' ", this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Jinchal, this.jr.Ymd, gubun);
            string gdWhere = string.Format("\r\nAND gd_saup = '{0}' \r\nAND gd_weibgu = '{1}' \r\nAND gd_chart = '{2}' \r\nAND gd_yuhyung = '{3}' \r\nAND gd_jinchal = '{4}' \r\nAND gd_ymd = '{5}' \r\nAND gd_gubun = '{6}' \r\nAND gd_dc <> '1' ", this.jr.Saup, this.jr.Weibgu, this.jr.Chart, this.jr.Yuhyung, this.jr.Jinchal, this.jr.Ymd, gubun);
            Func<GdModel, long> insertGd = delegate (GdModel gd)
            {
                // gd_time is the database clock's HHmm, not gd.time, and the two sign fields go
                // through Blob_To_Str into the statement without quotes; the id My_EXECUTE reports
                // is returned.
                cmd = string.Format("\r\nINSERT {0} SET \r\n  gd_auto = 0\r\n, gd_jrauto = {1}\r\n, gd_saup = '{2}'\r\n, gd_weibgu = '{3}'\r\n, gd_chart = '{4}'\r\n, gd_yuhyung = '{5}'\r\n, gd_jinchal = '{6}'\r\n, gd_ymd = '{7}'\r\n, gd_ibymd = ''\r\n, gd_time = DATE_FORMAT(now(), '%H%i')\r\n, gd_gubun = '{8}'\r\n, gd_sebugubun = '{9}'\r\n, gd_chk = '{10}'\r\n, gd_jupymd = '{11}'\r\n, gd_juptime = '{12}'\r\n, gd_jupchk = '{13}'\r\n, gd_cymd = '{14}'\r\n, gd_ctime = '{15}'\r\n, gd_suname = '{16}'\r\n, gd_jumin = '{17}'\r\n, gd_birthday = '{18}'\r\n, gd_sex = '{19}'\r\n, gd_nai = '{20}'\r\n, gd_bscode = '{21}'\r\n, gd_erchk = '{22}'\r\n, gd_spchk = '{23}'\r\n, gd_snchk = '{24}'\r\n, gd_techk = '{25}'\r\n, gd_okchk = '{26}'\r\n, gd_chamgo = '{27}'\r\n, gd_jinryochk = '{28}'\r\n, gd_username = '{29}'\r\n, gd_jusername = '{30}'\r\n, gd_cusername = '{31}'\r\n, gd_etc1 = '{32}'\r\n, gd_etc2 = '{33}'\r\n, gd_etc3 = '{34}'\r\n, gd_etc4 = '{35}'\r\n, gd_etc5 = '{36}'\r\n, gd_dc = '{37}'\r\n, gd_progress = '{38}'\r\n, gd_progressrtf = '{39}'\r\n, gd_indate = '{40}'\r\n, gd_acdate = '{41}'\r\n, gd_opdate = '{42}'\r\n, gd_acuser = '{43}'\r\n, gd_opuser = '{44}'\r\n, gd_acsign = {45}\r\n, gd_opsign = {46}\r\n, gd_accert = '{47}'\r\n, gd_opcert = '{48}'\r\n, gd_etc6 = '{49}'\r\n, gd_etc7 = '{50}'\r\n, gd_etc8 = '{51}'\r\n, gd_etc9 = '{52}'\r\n, gd_etc10 = '{53}'\r\n, gd_dursend = '{54}'\r\n, gd_etc11 = '{55}'\r\n, gd_etc12 = '{56}'\r\n, gd_etc13 = '{57}'\r\n, gd_etc14 = '{58}'\r\n, gd_etc15 = '{59}'\r\n, gd_joje = '{60}'\r\n, gd_yakgubun = '{61}'\r\n, gd_ordergubun = '{62}' ", gdTbl, gd.jrauto, gd.saup, gd.weibgu, gd.chart, gd.yuhyung, gd.jinchal, gd.ymd, gd.gubun, gd.sebugubun, gd.chk, gd.jupymd, gd.juptime, gd.jupchk, gd.cymd, gd.ctime, gd.suname, gd.jumin, gd.birthday, gd.sex, gd.nai, gd.bscode, gd.erchk, gd.spchk, gd.snchk, gd.techk, gd.okchk, gd.chamgo, gd.jinryochk, gd.username, gd.jusername, gd.cusername, gd.etc1, gd.etc2, gd.etc3, gd.etc4, gd.etc5, gd.dc, gd.progress, gd.progressrtf, gd.indate, gd.acdate, gd.opdate, gd.acuser, gd.opuser, modCommon.Blob_To_Str(gd.acsign), modCommon.Blob_To_Str(gd.opsign), gd.accert, gd.opcert, gd.etc6, gd.etc7, gd.etc8, gd.etc9, gd.etc10, gd.dursend, gd.etc11, gd.etc12, gd.etc13, gd.etc14, gd.etc15, gd.joje, gd.yakgubun, gd.ordergubun);
                long Rev = default(long);
                modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir, ref Rev);
                return Rev;
            };
            Action<GdModel, bool> updateChGdAuto = delegate (GdModel gd, bool reSave)
            {
                // Links ch rows to the gd row by saup, weibgu, chart, yuhyung, ymd, gubun and
                // sebugubun; ch_jinchal is added only for reSave, so otherwise matching rows of
                // any jinchal are relinked.
                cmd = string.Format(" \r\nUPDATE {0} SET \r\nch_gdauto = {1} \r\nWHERE ch_saup = '{2}' \r\nAND ch_weibgu = '{3}' \r\nAND ch_chart = '{4}' \r\nAND ch_yuhyung = '{5}' \r\nAND ch_ymd = '{6}' \r\nAND ch_gubun = '{7}' \r\nAND ch_sebugubun = '{8}' \r\nAND ch_dc <> '1' ", this.chTbl, gd.auto, gd.saup, gd.weibgu, gd.chart, gd.yuhyung, gd.ymd, gd.gubun, gd.sebugubun);
                if (reSave)
                {
                    cmd += string.Format("\r\nAND ch_jinchal = '{0}'", gd.jinchal);
                }
                modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir);
            };
            Action<bool> markGd = delegate (bool end)
            {
                // end true cancels whatever is still flagged (gd_dc '1', gd_etc5 back to '0'); end
                // false flags every live row of the visit.
                if (end)
                {
                    cmd = string.Format("UPDATE {0} SET gd_etc5 = '0', gd_dc = '1' WHERE gd_etc5 = '1' ", gdTbl) + gdWhere;
                }
                else
                {
                    cmd = string.Format("UPDATE {0} SET gd_etc5 = '1' WHERE 1=1 ", gdTbl) + gdWhere;
                }
                modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir);
            };
            Action<GdModel, bool> updateGd = delegate (GdModel gd, bool reSave)
            {
                // Always refreshes the visit and patient columns and clears gd_etc5, which takes
                // the row out of the final sweep; only with reSave are sebugubun, chk, okchk and
                // jupchk written, plus etc10 when chk is '0'.
                cmd = string.Format("\r\nUPDATE {0} SET \r\n  gd_jrauto = {1}\r\n, gd_suname = '{2}'\r\n, gd_weibgu = '{3}'\r\n, gd_jinchal = '{4}'\r\n, gd_bscode = '{5}'\r\n, gd_spchk = '{6}'\r\n, gd_techk = '{7}'\r\n, gd_sex = '{8}'\r\n, gd_nai = '{9}'\r\n, gd_birthday = '{10}'\r\n, gd_etc5 = ''", gdTbl, gd.jrauto, gd.suname, gd.weibgu, gd.jinchal, gd.bscode, gd.spchk, gd.techk, gd.sex, gd.nai, gd.birthday);
                if (reSave)
                {
                    cmd += string.Format("\r\n, gd_sebugubun = '{0}'\r\n, gd_chk = '{1}'\r\n, gd_okchk = '{2}'\r\n, gd_jupchk = '{3}'", gd.sebugubun, gd.chk, gd.okchk, gd.jupchk);
                    if (Operators.CompareString(gd.chk, "0", false) == 0)
                    {
                        cmd = cmd + "\r\n, gd_etc10 = '" + gd.etc10 + "' ";
                    }
                }
                cmd += string.Format("\r\nWHERE gd_auto = {0}", gd.auto);
                modCommon.My_EXECUTE(modCommon.myCon, cmd, modCommon.WSREC.DBDir);
            };
            Func<ChModel, GdModel> createGd = delegate (ChModel ch)
            {
                // A new gd record gets jupchk '1' with jupymd set to ymd and juptime to now;
                // notSchedule '1' gives chk '0' and okchk '1', anything else chk '1' and okchk
                // '2'. etc5 is empty, so an inserted row is not swept at the end.
                GdModel result = new GdModel
                {
                    jrauto = (long) Math.Round(this.jr.Auto),
                    saup = this.jr.Saup,
                    weibgu = this.jr.Weibgu,
                    chart = this.jr.Chart,
                    yuhyung = this.jr.Yuhyung,
                    jinchal = this.jr.Jinchal,
                    time = Strings.Format(DateTime.Now, "HHmm"),
                    ymd = this.jr.Ymd,
                    gubun = gubun,
                    sebugubun = ch.sebugubun,
                    chk = (Operators.CompareString(notSchedule, "1", false) == 0) ? "0" : "1",
                    cymd = "",
                    ctime = "",
                    suname = this.jr.Suname,
                    jumin = this.wj.jumin,
                    birthday = this.wj.birthday,
                    sex = this.wj.sex,
                    nai = Conversions.ToString(this.jr.Age),
                    bscode = this.it.bscode,
                    erchk = "0",
                    spchk = this.jr.Stat,
                    snchk = "0",
                    techk = "0",
                    okchk = (Operators.CompareString(notSchedule, "1", false) == 0) ? "1" : "2",
                    chamgo = "",
                    jinryochk = "0",
                    username = this.mUsrR.ID,
                    cusername = "",
                    etc1 = "2",
                    etc2 = "",
                    etc3 = "",
                    etc4 = "",
                    etc5 = "",
                    dc = "0",
                    jupchk = "1",
                    jupymd = this.jr.Ymd,
                    juptime = Strings.Format(DateTime.Now, "HHmm"),
                    jusername = this.mUsrR.ID
                };
                return result;
            };
            // Keeps the existing gd_auto; with reSave the stored chk, okchk, jupchk and etc10
            // replace the new values, and for notSchedule '1' they are then moved down: chk '1' to
            // '0', okchk '2' to '1', and etc10 to '1' when it was '1' or '2', else '0'. Without
            // reSave the new values stay, but updateGd does not write them.
            Func<GdModel, GdModel, bool, GdModel> mergeGd = delegate (GdModel gdR, GdModel gd, bool reSave)
            {
                gdR.auto = gd.auto;
                if (reSave)
                {
                    gdR.chk = gd.chk;
                    gdR.okchk = gd.okchk;
                    gdR.jupchk = gd.jupchk;
                    gdR.etc10 = gd.etc10;
                    if (Operators.CompareString(notSchedule, "1", false) == 0)
                    {
                        if (Operators.CompareString(gdR.chk, "1", false) == 0)
                        {
                            gdR.chk = "0";
                        }
                        if (Operators.CompareString(gdR.okchk, "2", false) == 0)
                        {
                            gdR.okchk = "1";
                        }
                        string etc10 = gdR.etc10;
                        if (Operators.CompareString(etc10, "1", false) == 0 || Operators.CompareString(etc10, "2", false) == 0)
                        {
                            gdR.etc10 = "1";
                        }
                        else
                        {
                            gdR.etc10 = "0";
                        }
                    }
                }
                return gdR;
            };
            // Flagging comes before the loop so that only rows the loop touches lose the flag.
            markGd(false);
            // One entry per distinct ch_gdauto, gubun and sebugubun, so a sebugubun whose ch rows
            // carry two different gd links is visited twice.
            List<ChModel> list = ChData.GetList(this.chTbl, "DISTINCT ch_gdauto, ch_gubun, ch_sebugubun", @where + " ORDER BY ch_gubun, ch_sebugubun, ch_gdauto");
            if (list.Count != 0)
            {
                foreach (ChModel o in list)
                {
                    GdModel model = createGd(o);
                    // reSave is true when the group's ch rows carry no gd link yet (ch_gdauto 0),
                    // as SaveCh leaves them.
                    bool reSave = o.gdauto == 0L;
                    // Only the first gd row with this sebugubun is used; none means a new row is
                    // inserted and the group's ch rows linked to it.
                    List<GdModel> list2 = GdData.GetList(gdTbl, "gd_auto, gd_chk, gd_okchk, gd_jupchk, gd_etc10", gdWhere + string.Format(" AND gd_sebugubun = '{0}'", model.sebugubun));
                    if (list2.Count == 0)
                    {
                        model.auto = insertGd(model);
                        updateChGdAuto(model, true);
                    }
                    else
                    {
                        model = mergeGd(model, list2[0], reSave);
                        updateGd(model, reSave);
                        updateChGdAuto(model, reSave);
                    }
                }
            }
            // Runs even when no ch rows were found, in which case every live gd row of the visit
            // in gd04 is cancelled.
            markGd(true);
        }

        public void SaveJrInfo()
        {
            // Hands the class fields, not jr, to modCommon.jrInfoAdd together with the jinryo
            // database and the jr and jy table names.
            modCommon.jrInfoAdd(this.jinryoDB, this.jrTbl, this.jyTbl, this.saup, this.weibgu, this.chart, this.yuhyung, this.jinchal, this.ymd);
        }
    }
}
