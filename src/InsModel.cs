/*
 * Copies one DataRow into a flat struct of two long fields and a long run of string fields, each
 * read from the column named after the field with an ins_ prefix. All the work is in the
 * constructor, which reads every column through a local helper that returns null for a column the
 * row's table lacks. A row from a query that selects only some columns still builds: missing long
 * columns give 0 and missing string columns give an empty string.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using static Microsoft.VisualBasic.Interaction;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.Strings;

namespace lanviNix
{
    //	Ins - Member
    public struct InsModel
    {
        //	Definition
        public long	auto;
        /// <summary>
        /// Filled the same way as auto, from ins_itauto through Conversions.ToLong.
        /// </summary>
        public long	itauto;
        /// <summary>
        /// This field and every string field below it get their value in the DataRow constructor
        /// and are never null after it runs. A default(InsModel) skips that constructor, so its
        /// strings stay null and its longs stay 0.
        /// </summary>
        public string	ymd;
        public string	chart;
        public string	yuhyung;
        public string	suname;
        public string	check;
        public string	nai;
        public string	sex;
        public string	jumin;
        public string	jinchal;
        public string	tel;
        public string	bs;
        public string	juso;
        public string	ibymd;
        public string	marry;
        public string	edu;
        public string	ibkyung;
        public string	ibtahos;
        public string	webufilm;
        public string	ibbang;
        public string	balymd;
        public string	jujung;
        public string	tuyak;
        public string	tuyakjong;
        public string	kwa;
        public string	family;
        public string	familykwa;
        public string	allergy;
        public string	besul;
        public string	besulbojo;
        public string	lastbesul;
        public string	benyo;
        public string	benyofr;
        public string	sleep;
        public string	sleepbojo;
        public string	sikdan;
        public string	sikdanymd;
        public string	drink;
        public string	drinksu;
        public string	smoke;
        public string	smokesu;
        public string	hyulab;
        public string	mekbak;
        public string	hohb;
        public string	cheon;
        public string	height;
        public string	weight;
        public string	youngyang;
        public string	usik;
        public string	sojang;
        public string	sojangkita;
        public string	hojang;
        public string	hojangkita;
        public string	mabi;
        public string	hbumwi;
        public string	bogigu;
        public string	bogigukita;
        public string	yokchang;
        public string	yokchangbu;
        public string	yokchangc;
        public string	anjun;
        public string	anjunkita;
        public string	username;
        public string	etc1;
        public string	etc2;
        public string	etc3;
        public string	etc4;
        public string	etc5;
        
        /// <summary>
        /// Builds the record from one row, assigning every field in turn. Column names are fixed
        /// strings, so renaming a database column means changing the matching literal here, or the
        /// field silently reads as empty or 0.
        /// </summary>
        public InsModel(DataRow dRc)
        {
            // Checks the table's column collection first, so an absent column yields null instead
            // of the exception the DataRow indexer throws for an unknown name.
            object P(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;

            // Conversions.ToLong turns a null from P into 0, so a row without ins_auto gives auto
            // = 0 rather than failing. A present value goes through the Visual Basic numeric
            // conversion, so a numeric string such as "42" also gives 42.
            auto = Conversions.ToLong(P("ins_auto"));
            itauto = Conversions.ToLong(P("ins_itauto"));
            // Concatenating with "" turns both null and DBNull.Value into an empty string before
            // Trim runs. For example, "  X " becomes "X" and a database null becomes "". Every
            // string field below repeats this pattern.
            ymd = Trim(P("ins_ymd") + "");
            chart = Trim(P("ins_chart") + "");
            yuhyung = Trim(P("ins_yuhyung") + "");
            suname = Trim(P("ins_suname") + "");
            check = Trim(P("ins_check") + "");
            nai = Trim(P("ins_nai") + "");
            sex = Trim(P("ins_sex") + "");
            jumin = Trim(P("ins_jumin") + "");
            jinchal = Trim(P("ins_jinchal") + "");
            tel = Trim(P("ins_tel") + "");
            bs = Trim(P("ins_bs") + "");
            juso = Trim(P("ins_juso") + "");
            ibymd = Trim(P("ins_ibymd") + "");
            marry = Trim(P("ins_marry") + "");
            edu = Trim(P("ins_edu") + "");
            ibkyung = Trim(P("ins_ibkyung") + "");
            ibtahos = Trim(P("ins_ibtahos") + "");
            webufilm = Trim(P("ins_webufilm") + "");
            ibbang = Trim(P("ins_ibbang") + "");
            balymd = Trim(P("ins_balymd") + "");
            jujung = Trim(P("ins_jujung") + "");
            tuyak = Trim(P("ins_tuyak") + "");
            tuyakjong = Trim(P("ins_tuyakjong") + "");
            kwa = Trim(P("ins_kwa") + "");
            family = Trim(P("ins_family") + "");
            familykwa = Trim(P("ins_familykwa") + "");
            allergy = Trim(P("ins_allergy") + "");
            besul = Trim(P("ins_besul") + "");
            besulbojo = Trim(P("ins_besulbojo") + "");
            lastbesul = Trim(P("ins_lastbesul") + "");
            benyo = Trim(P("ins_benyo") + "");
            benyofr = Trim(P("ins_benyofr") + "");
            sleep = Trim(P("ins_sleep") + "");
            sleepbojo = Trim(P("ins_sleepbojo") + "");
            sikdan = Trim(P("ins_sikdan") + "");
            sikdanymd = Trim(P("ins_sikdanymd") + "");
            drink = Trim(P("ins_drink") + "");
            drinksu = Trim(P("ins_drinksu") + "");
            smoke = Trim(P("ins_smoke") + "");
            smokesu = Trim(P("ins_smokesu") + "");
            hyulab = Trim(P("ins_hyulab") + "");
            mekbak = Trim(P("ins_mekbak") + "");
            hohb = Trim(P("ins_hohb") + "");
            cheon = Trim(P("ins_cheon") + "");
            height = Trim(P("ins_height") + "");
            weight = Trim(P("ins_weight") + "");
            youngyang = Trim(P("ins_youngyang") + "");
            usik = Trim(P("ins_usik") + "");
            sojang = Trim(P("ins_sojang") + "");
            sojangkita = Trim(P("ins_sojangkita") + "");
            hojang = Trim(P("ins_hojang") + "");
            hojangkita = Trim(P("ins_hojangkita") + "");
            mabi = Trim(P("ins_mabi") + "");
            hbumwi = Trim(P("ins_hbumwi") + "");
            bogigu = Trim(P("ins_bogigu") + "");
            bogigukita = Trim(P("ins_bogigukita") + "");
            yokchang = Trim(P("ins_yokchang") + "");
            yokchangbu = Trim(P("ins_yokchangbu") + "");
            yokchangc = Trim(P("ins_yokchangc") + "");
            anjun = Trim(P("ins_anjun") + "");
            anjunkita = Trim(P("ins_anjunkita") + "");
            // Read the same way as the other strings, so a row without ins_username leaves this
            // field as "" rather than null.
            username = Trim(P("ins_username") + "");
            // The numbered etc fields follow the same null-to-empty and trim rule, each from its
            // own ins_etc column.
            etc1 = Trim(P("ins_etc1") + "");
            etc2 = Trim(P("ins_etc2") + "");
            etc3 = Trim(P("ins_etc3") + "");
            etc4 = Trim(P("ins_etc4") + "");
            // This is the last assignment. A struct constructor must assign every field before it
            // returns, so a new field added to the struct needs its own line here.
            etc5 = Trim(P("ins_etc5") + "");
        }
    }
}
