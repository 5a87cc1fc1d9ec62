/*
 * Turns one DataRow of an operation record into an OperationModel struct whose fields are each
 * read from the column named "op_" plus the field name. Text values come out trimmed and never
 * null, and integer values come out as 0 when the column is missing or null. After the raw columns
 * are read, the constructor joins each day and time pair of the y_, unprefixed, m_ and h_ groups
 * into a DateTime. It then chooses a single ymd value, and SusulList splits the susulmyung text
 * into lines each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Because this is a struct, assigning it copies every field, so changes to a copy do not reach
    /// the original.
    /// </summary>
    public struct OperationModel
    {
        /// <summary>
        /// auto, y_hour, y_min and biopsy are the only integer columns; every other column field is
        /// a string that the constructor leaves non-null.
        /// </summary>
        public int auto;
        public string saup;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string suname;
        public string bohoja;
        public string weibgu;
        public string sex;
        public string age;
        public string birthday;
        public string ibymd;
        public string bscode;
        public string gubun;
        public string y_symd;
        public string y_stime;
        public string y_eymd;
        public string y_etime;
        /// <summary>
        /// y_hour and y_min are read as their own columns and are not used to build y_sDt or y_eDt.
        /// </summary>
        public int y_hour;
        public int y_min;
        public string symd;
        public string stime;
        public string eymd;
        public string etime;
        public string doctor;
        public string doctorname;
        public string nurse;
        public string nursename;
        public string room;
        public string roomname;
        public string jindanmyung;
        public string susulmyung;
        public string susulposition;
        public string susulpositionname;
        public string memo;
        public string dc;
        public string dcsayu;
        public string inuser;
        public string indate;
        public string insign;
        public string upuser;
        public string update;
        public string upsign;
        public string dcuser;
        public string dcdate;
        public string dcsign;
        public string m_symd;
        public string m_stime;
        public string m_eymd;
        public string m_etime;
        public string m_gubun;
        public string m_doctor;
        public string m_doctorname;
        public string m_nurse;
        public string m_nursename;
        public string m_anesth;
        public string m_anesthname;
        public string m_memo;
        public string h_symd;
        public string h_stime;
        public string h_eymd;
        public string h_etime;
        public string h_doctor;
        public string h_doctorname;
        public string h_nurse;
        public string h_nursename;
        public string gubun2;
        public string asst1;
        public string asst2;
        public string scrubnurse;
        public string circnurse;
        public string drains;
        public string spongecount;
        public int biopsy;
        public List<string> SusulList
        {
            // Rebuilds the list from susulmyung on each read, so changing the returned list does
            // not change susulmyung. Removing "\r" before splitting on "\n" lets both CRLF and LF
            // text split the same way: "A\r\nB" gives ["A", "B"]. A trailing newline adds a
            // trailing empty entry, and empty text gives one empty entry.
            get
            {
                string[] d = Strings.Split(susulmyung?.Replace("\r", null), "\n");
                if (d == null) { return null; }
                return d.ToList();
            }
        }
        /// <summary>
        /// Set only by the constructor, from symd or else from y_symd.
        /// </summary>
        public string ymd;
        /// <summary>
        /// The DateTime fields are computed once in the constructor; changing the date or time
        /// strings later does not update them. An unparsable or absent value is DateTime.MinValue,
        /// which is also the default.
        /// </summary>
        public DateTime sDt;
        public DateTime eDt;
        public DateTime y_sDt;
        public DateTime y_eDt;
        public DateTime m_sDt;
        public DateTime m_eDt;
        public DateTime h_sDt;
        public DateTime h_eDt;


        public OperationModel(DataRow dRc)
        {
            // Zeroes the whole struct first, so ymd, which is assigned only conditionally below,
            // starts as null and every DateTime starts as DateTime.MinValue before any field is
            // read.
            this = default(OperationModel);

            //변수 정의
            object _InvokeMember(object colNm)
            {
                // Returns null for a column the row's table lacks, so a row from a query with
                // fewer columns still loads; the absent fields become "" or 0 instead of throwing.
                if (dRc.Table.Columns.Contains(colNm.ToString()) == false) { return null; }
                return dRc[colNm.ToString()];
            }

            // Maps DBNull to null so the string and integer conversions below treat a database
            // null the same as a missing column.
            object Nvl(object o) => Information.IsDBNull(o)? null : o;


            // Integer fields also pass through Nvl; a missing column or a DBNull value gives
            // null, which converts to 0.
            this.auto = Conversions.ToInteger(Nvl(_InvokeMember("op_auto")));
            // Every text field follows the same pattern: Conversions.ToString of null is null,
            // appending "" turns that into "", and Strings.Trim strips surrounding spaces. A null
            // or missing column therefore yields "", and " ABC " yields "ABC".
            this.saup = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_saup"))) + "");
            this.chart = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_chart"))) + "");
            this.yuhyung = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_yuhyung"))) + "");
            this.jinchal = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_jinchal"))) + "");
            this.suname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_suname"))) + "");
            this.bohoja = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_bohoja"))) + "");
            this.weibgu = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_weibgu"))) + "");
            this.sex = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_sex"))) + "");
            this.age = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_age"))) + "");
            this.birthday = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_birthday"))) + "");
            this.ibymd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_ibymd"))) + "");
            this.bscode = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_bscode"))) + "");
            this.gubun = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_gubun"))) + "");
            this.y_symd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_y_symd"))) + "");
            this.y_stime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_y_stime"))) + "");
            this.y_eymd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_y_eymd"))) + "");
            this.y_etime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_y_etime"))) + "");
            // Conversions.ToInteger throws InvalidCastException if the column holds text that is
            // not numeric, which stops the whole constructor.
            this.y_hour = Conversions.ToInteger(Nvl(_InvokeMember("op_y_hour")));
            this.y_min = Conversions.ToInteger(Nvl(_InvokeMember("op_y_min")));
            this.symd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_symd"))) + "");
            this.stime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_stime"))) + "");
            this.eymd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_eymd"))) + "");
            this.etime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_etime"))) + "");
            this.doctor = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_doctor"))) + "");
            this.doctorname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_doctorname"))) + "");
            this.nurse = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_nurse"))) + "");
            this.nursename = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_nursename"))) + "");
            this.room = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_room"))) + "");
            this.roomname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_roomname"))) + "");
            this.jindanmyung = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_jindanmyung"))) + "");
            this.susulmyung = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_susulmyung"))) + "");
            this.susulposition = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_susulposition"))) + "");
            this.susulpositionname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_susulpositionname"))) + "");
            this.memo = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_memo"))) + "");
            this.dc = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_dc"))) + "");
            this.dcsayu = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_dcsayu"))) + "");
            this.inuser = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_inuser"))) + "");
            this.indate = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_indate"))) + "");
            this.insign = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_insign"))) + "");
            this.upuser = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_upuser"))) + "");
            this.update = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_update"))) + "");
            this.upsign = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_upsign"))) + "");
            this.dcuser = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_dcuser"))) + "");
            this.dcdate = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_dcdate"))) + "");
            this.dcsign = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_dcsign"))) + "");
            this.m_symd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_symd"))) + "");
            this.m_stime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_stime"))) + "");
            this.m_eymd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_eymd"))) + "");
            this.m_etime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_etime"))) + "");
            this.m_gubun = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_gubun"))) + "");
            this.m_doctor = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_doctor"))) + "");
            this.m_doctorname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_doctorname"))) + "");
            this.m_nurse = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_nurse"))) + "");
            this.m_nursename = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_nursename"))) + "");
            this.m_anesth = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_anesth"))) + "");
            this.m_anesthname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_anesthname"))) + "");
            this.m_memo = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_m_memo"))) + "");
            this.h_symd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_symd"))) + "");
            this.h_stime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_stime"))) + "");
            this.h_eymd = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_eymd"))) + "");
            this.h_etime = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_etime"))) + "");
            this.h_doctor = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_doctor"))) + "");
            this.h_doctorname = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_doctorname"))) + "");
            this.h_nurse = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_nurse"))) + "");
            this.h_nursename = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_h_nursename"))) + "");
            this.gubun2 = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_gubun2"))) + "");
            this.asst1 = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_asst1"))) + "");
            this.asst2 = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_asst2"))) + "");
            this.scrubnurse = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_scrubnurse"))) + "");
            this.circnurse = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_circnurse"))) + "");
            this.drains = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_drains"))) + "");
            this.spongecount = Strings.Trim(Conversions.ToString(Nvl(_InvokeMember("op_spongecount"))) + "");
            // Like auto and the y_ counts, biopsy is 0 for a null or absent column.
            this.biopsy = Conversions.ToInteger(Nvl(_InvokeMember("op_biopsy")));


            // Passes the joined day and time text through modCommon.sFormat with the mask
            // "0000-00-00 00:00". It converts the result only when Information.IsDate accepts it;
            // otherwise it returns DateTime.MinValue, so a bad or empty value never throws here.
            System.DateTime _DT(object x) {
                object date = modCommon.sFormat(Conversions.ToString(x), "0000-00-00 00:00");
                return Information.IsDate(date) ? Conversions.ToDate(date) : DateTime.MinValue;
            }

            // Each pair is concatenated with no separator between the day text and the time text,
            // so the mask in _DT receives one continuous string.
            y_sDt  = _DT(y_symd + y_stime);
            y_eDt  = _DT(y_eymd + y_etime);
            // The unprefixed symd/stime and eymd/etime pairs give sDt and eDt; the y_, m_ and h_
            // pairs give their own start and end values the same way.
            sDt    = _DT(symd + stime);
            eDt    = _DT(eymd + etime);
            m_sDt  = _DT(m_symd + m_stime);
            m_eDt  = _DT(m_eymd + m_etime);
            h_sDt  = _DT(h_symd + h_stime);
            h_eDt  = _DT(h_eymd + h_etime);

            // symd is never null here because of the trimming pattern above, so comparing with ""
            // is enough to test whether it has a value.
            if (symd != "")
            {
                this.ymd = symd;
            }
            // Falls back to y_symd only when symd was empty. For example, symd "" with y_symd "X"
            // gives ymd "X". If both are empty, ymd ends as "", not null.
            if (string.IsNullOrEmpty(ymd))
            {
                this.ymd = y_symd;
            }
        }


    }
}
