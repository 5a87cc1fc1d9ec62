/*
 * Copies one day's vital-sign rows for a chart into the single nstpr record for that chart and
 * day. SaveFromVs reads the vs rows in time order. VsTimeAdd then places up to four pressure-group
 * readings and up to four glucose readings into the fixed slots of a VsTimeRecord. The method
 * counts the days, looks up an existing nstpr key, and builds one Nstpr model from the slots and
 * the SaveFromVsArgs values. That model feeds either a full REPLACE that blanks every other
 * column, or an UPDATE of only the slot columns and the day count.
 */
using System;
using System.Linq;
using cspModels.Cs2002;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class NstprService
    {
        public static void SaveFromVs(SaveFromVsArgs args)
        {
            var vt = new VsTimeRecord();
            var vsSql = @"
SELECT * FROM vs 
WHERE vs_chart = @Chart 
AND vs_ymd = @Ymd
AND vs_dc <> '1' 
ORDER BY vs_time ASC, vs_auto ASC ";
            // Rows with '1' in vs_dc are left out. Ordering by time, and by vs_auto when times are
            // equal, makes slot 1 the earliest reading of the day.
            var result = modCommon.DpQuery<Vs>(modCommon.myCon, vsSql, args, "cs2002");
            // With no rows every slot stays "", and the record is still written below with blank
            // readings.
            if (result.Any())
            {
                // The two counters run independently, so one row can fill a pressure slot and a
                // glucose slot at once. Example: rows A (pulse only), B (glucose only) and C
                // (pressure and glucose) put A in pressure slot 1, B in glucose slot 1, and C in
                // pressure slot 2 and glucose slot 2.
                int bpCnt = 0;
                int bstCnt = 0;

                foreach (var row in result)
                {
                    bool bpFlg = false;
                    // One non-blank value, after trimming, in any of the five vital columns is
                    // enough for the row to count. A row with only glucose does not advance this
                    // counter.
                    if (Strings.Trim(row.Hulap1) != "" | Strings.Trim(row.Hulap2) != "" | Strings.Trim(row.Cheon) != "" | Strings.Trim(row.Maekbak) != "" | Strings.Trim(row.Hohup) != "")
                    {
                        bpCnt++;
                        // The counter keeps rising past four, but only the first four qualifying
                        // rows get the flag, so the fifth and later readings of the day are
                        // dropped.
                        if (bpCnt < 5)
                        {
                            bpFlg = true;
                        }
                    }

                    bool bstFlg = false;
                    // Glucose is counted on its own, with the same limit of four rows.
                    if (Strings.Trim(row.Glucose) != "")
                    {
                        bstCnt++;
                        if (bstCnt < 5)
                        {
                            bstFlg = true;
                        }
                    }

                    if (bpFlg)
                    {
                        // All columns of one row share the slot of the row's count, so a blank
                        // value keeps its slot. High pressure reads Hulap2 and low reads Hulap1.
                        VsTimeAdd(vt.BpHigh, row.Hulap2, bpCnt - 1);
                        VsTimeAdd(vt.BpLow, row.Hulap1, bpCnt - 1);
                        VsTimeAdd(vt.Temperature, row.Cheon, bpCnt - 1);
                        VsTimeAdd(vt.Pulse, row.Maekbak, bpCnt - 1);
                        VsTimeAdd(vt.Respire, row.Hohup, bpCnt - 1);
                        VsTimeAdd(vt.VsTime, row.Time, bpCnt - 1);
                        VsTimeAdd(vt.NurseSign, row.Username, bpCnt - 1);
                    }

                    if (bstFlg)
                    {
                        VsTimeAdd(vt.Glucose, row.Glucose, bstCnt - 1);
                        // Glucose readings keep their own time column because their slots need not
                        // line up with the pressure slots.
                        VsTimeAdd(vt.BstTime, row.Time, bstCnt - 1);
                    }
                }
            }

            //입석 일차 계산
            int ibTerm = (int)(DateAndTime.DateDiff("d", modCommon.Dtrim(args.FIbymd), modCommon.Dtrim(args.Ymd)) + 1);

            //동일 자료 있는지 검사
            var cnSql = @" 
SELECT ntpr_auto FROM nstpr 
WHERE ntpr_chart = @Chart 
AND ntpr_ymd = @Ymd ";
            // A result of 0 is taken to mean no nstpr record exists yet for this chart and day,
            // and it selects the REPLACE branch. Any other value is the key the UPDATE targets.
            int ntprAuto = modCommon.DpQueryFirst<int>(modCommon.myCon, cnSql, args, "cs2002");

            // IbTerm counts days inclusively from FIbymd to Ymd. The same day gives 0 + 1 = 1, and
            // a start on the 1st with Ymd on the 3rd gives 2 + 1 = 3. Array index i fills the
            // column with suffix i + 1, and NurseSign stops at 3 because its array has three
            // slots.
            var model = new Nstpr
            {
                Auto = ntprAuto,
                IbTerm = ibTerm,
                Temperature1 = vt.Temperature[0],
                Temperature2 = vt.Temperature[1],
                Temperature3 = vt.Temperature[2],
                Temperature4 = vt.Temperature[3],
                Pulse1 = vt.Pulse[0],
                Pulse2 = vt.Pulse[1],
                Pulse3 = vt.Pulse[2],
                Pulse4 = vt.Pulse[3],
                Respire1 = vt.Respire[0],
                Respire2 = vt.Respire[1],
                Respire3 = vt.Respire[2],
                Respire4 = vt.Respire[3],
                BpLow1 = vt.BpLow[0],
                BpLow2 = vt.BpLow[1],
                BpLow3 = vt.BpLow[2],
                BpLow4 = vt.BpLow[3],
                BpHigh1 = vt.BpHigh[0],
                BpHigh2 = vt.BpHigh[1],
                BpHigh3 = vt.BpHigh[2],
                BpHigh4 = vt.BpHigh[3],
                Glucose1 = vt.Glucose[0],
                Glucose2 = vt.Glucose[1],
                Glucose3 = vt.Glucose[2],
                Glucose4 = vt.Glucose[3],
                GlucoseTime1 = vt.BstTime[0],
                GlucoseTime2 = vt.BstTime[1],
                GlucoseTime3 = vt.BstTime[2],
                GlucoseTime4 = vt.BstTime[3],
                Vstime1 = vt.VsTime[0],
                Vstime2 = vt.VsTime[1],
                Vstime3 = vt.VsTime[2],
                Vstime4 = vt.VsTime[3],
                NurseSign1 = vt.NurseSign[0],
                NurseSign2 = vt.NurseSign[1],
                NurseSign3 = vt.NurseSign[2],
                IbYmd = args.FIbymd,
                Ymd = args.Ymd,
                Saup = args.Saup,
                Chart = args.Chart,
                Yuhyung = args.Yuhyung,
                Jinchal = args.Jinchal,
                Bscode = args.BsCode,
                Suname = args.Suname,
                Nai = args.Nai,
                Sex = args.Sex,
                Username = args.UserId
            };

            // The insert path writes the nurse signs and every patient field from the args, plus
            // '' or '0' for each column this method does not fill. MySQL's REPLACE deletes any
            // existing row that clashes on a primary or unique key before it inserts.
            if (ntprAuto == 0)
            {
                var insSql = @"
REPLACE nstpr SET
  ntpr_ibterm = @IbTerm,
  ntpr_temperature1 = @Temperature1,
  ntpr_temperature2 = @Temperature2,
  ntpr_temperature3 = @Temperature3,
  ntpr_temperature4 = @Temperature4,
  ntpr_pulse1 = @Pulse1,
  ntpr_pulse2 = @Pulse2,
  ntpr_pulse3 = @Pulse3,
  ntpr_pulse4 = @Pulse4,
  ntpr_respire1 = @Respire1,
  ntpr_respire2 = @Respire2,
  ntpr_respire3 = @Respire3,
  ntpr_respire4 = @Respire4,
  ntpr_bplow1 = @BpLow1,
  ntpr_bplow2 = @BpLow2,
  ntpr_bplow3 = @BpLow3,
  ntpr_bplow4 = @BpLow4,
  ntpr_bphigh1 = @BpHigh1,
  ntpr_bphigh2 = @BpHigh2,
  ntpr_bphigh3 = @BpHigh3,
  ntpr_bphigh4 = @BpHigh4,
  ntpr_glucose1 = @Glucose1,
  ntpr_glucose2 = @Glucose2,
  ntpr_glucose3 = @Glucose3,
  ntpr_glucose4 = @Glucose4,
  ntpr_glucosetime1 = @GlucoseTime1,
  ntpr_glucosetime2 = @GlucoseTime2,
  ntpr_glucosetime3 = @GlucoseTime3,
  ntpr_glucosetime4 = @GlucoseTime4,
  ntpr_vstime1 = @Vstime1,
  ntpr_vstime2 = @Vstime2,
  ntpr_vstime3 = @Vstime3,
  ntpr_vstime4 = @Vstime4,
  ntpr_nursesign1 = @NurseSign1,
  ntpr_nursesign2 = @NurseSign2,
  ntpr_nursesign3 = @NurseSign3,
  ntpr_ibymd = @IbYmd,
  ntpr_ymd = @Ymd,
  ntpr_saup = @Saup,
  ntpr_chart = @Chart,
  ntpr_yuhyung = @Yuhyung,
  ntpr_jinchal = @Jinchal,
  ntpr_bscode = @Bscode,
  ntpr_suname = @Suname,
  ntpr_nai = @Nai,
  ntpr_sex = @Sex,
  ntpr_username = @Username,
  ntpr_check = '0',
  ntpr_gubun = '0',
  ntpr_jumin = '',
  ntpr_urine1 = '',
  ntpr_urine2 = '',
  ntpr_urine3 = '',
  ntpr_stool1 = '',
  ntpr_stool2 = '',
  ntpr_stool3 = '',
  ntpr_tel = '',
  ntpr_juso = '',
  ntpr_oral1 = '',
  ntpr_oral2 = '',
  ntpr_oral3 = '',
  ntpr_parenteral1 = '',
  ntpr_parenteral2 = '',
  ntpr_parenteral3 = '',
  ntpr_totalintake1 = '',
  ntpr_totalintake2 = '',
  ntpr_totalintake3 = '',
  ntpr_drainage1 = '',
  ntpr_drainage2 = '',
  ntpr_drainage3 = '',
  ntpr_totaloutput1 = '',
  ntpr_totaloutput2 = '',
  ntpr_totaloutput3 = '',
  ntpr_fluid1 = '',
  ntpr_fluid2 = '',
  ntpr_fluid3 = '',
  ntpr_mixed1 = '',
  ntpr_mixed2 = '',
  ntpr_mixed3 = '',
  ntpr_breakfirst1 = '',
  ntpr_breakfirst2 = '',
  ntpr_breakfirst3 = '',
  ntpr_lunch1 = '',
  ntpr_lunch2 = '',
  ntpr_lunch3 = '',
  ntpr_dinner1 = '',
  ntpr_dinner2 = '',
  ntpr_dinner3 = '',
  ntpr_tube1 = '',
  ntpr_tube2 = '',
  ntpr_tube3 = '',
  ntpr_tubefeeding1 = '',
  ntpr_tubefeeding2 = '',
  ntpr_tubefeeding3 = '',
  ntpr_cprstart = '',
  ntpr_cprend = '',
  ntpr_oxygenkeep = '',
  ntpr_oxygenout = '',
  ntpr_oxygen = '',
  ntpr_artificialkeep = '',
  ntpr_artificialout = '',
  ntpr_tintubation = '',
  ntpr_erorder1 = '',
  ntpr_erorder2 = '',
  ntpr_erorder3 = '',
  ntpr_erorder4 = '',
  ntpr_etc1 = '',
  ntpr_etc2 = '',
  ntpr_etc3 = '',
  ntpr_etc4 = '',
  ntpr_etc5 = '',
  ntpr_insulin1 = '',
  ntpr_insulin2 = '',
  ntpr_insulin3 = '',
  ntpr_insulin4 = '',
  ntpr_insulintime1 = '',
  ntpr_insulintime2 = '',
  ntpr_insulintime3 = '',
  ntpr_insulintime4 = '',
  ntpr_oxygen1 = '',
  ntpr_oxygen2 = '',
  ntpr_oxygen3 = '',
  ntpr_ninsulin1 = '',
  ntpr_ninsulin2 = '',
  ntpr_ninsulin3 = '',
  ntpr_ninsulin4 = '',
  ntpr_ekgstart = '',
  ntpr_ekgend = '',
  ntpr_ekgspo2 = ''";
                modCommon.DpExecute(modCommon.myCon, insSql, model, "cs2002");
            }
            else
            {
                // The update rewrites only the day count and the four-slot readings and times.
                // Nurse signs, patient details and every other column keep their stored values.
                var updSql = @"
UPDATE nstpr SET
    ntpr_ibterm = @IbTerm,
    ntpr_temperature1 = @Temperature1,
    ntpr_temperature2 = @Temperature2,
    ntpr_temperature3 = @Temperature3,
    ntpr_temperature4 = @Temperature4,
    ntpr_pulse1 = @Pulse1,
    ntpr_pulse2 = @Pulse2,
    ntpr_pulse3 = @Pulse3,
    ntpr_pulse4 = @Pulse4,
    ntpr_respire1 = @Respire1,
    ntpr_respire2 = @Respire2,
    ntpr_respire3 = @Respire3,
    ntpr_respire4 = @Respire4,
    ntpr_bplow1 = @BpLow1,
    ntpr_bplow2 = @BpLow2,
    ntpr_bplow3 = @BpLow3,
    ntpr_bplow4 = @BpLow4,
    ntpr_bphigh1 = @BpHigh1,
    ntpr_bphigh2 = @BpHigh2,
    ntpr_bphigh3 = @BpHigh3,
    ntpr_bphigh4 = @BpHigh4,
    ntpr_glucose1 = @Glucose1,
    ntpr_glucose2 = @Glucose2,
    ntpr_glucose3 = @Glucose3,
    ntpr_glucose4 = @Glucose4,
    ntpr_glucosetime1 = @GlucoseTime1,
    ntpr_glucosetime2 = @GlucoseTime2,
    ntpr_glucosetime3 = @GlucoseTime3,
    ntpr_glucosetime4 = @GlucoseTime4,
    ntpr_vstime1 = @VsTime1,
    ntpr_vstime2 = @VsTime2,
    ntpr_vstime3 = @VsTime3,
    ntpr_vstime4 = @VsTime4
WHERE ntpr_auto = @Auto ";
                modCommon.DpExecute(modCommon.myCon, updSql, model, "cs2002");
            }
        }

        /// <summary>
        /// Puts the value in slot Inxs; a slot past the end of the array (the fourth signature)
        /// is dropped, and a null value leaves the slot "".
        /// </summary>
        private static void VsTimeAdd(string[] vsTimes, string vsValue, long Inxs)
        {
            // Callers pass a count minus one, so the index is never negative and only the upper
            // bound needs a check.
            if (Inxs < vsTimes.Length)
            {
                vsTimes[Inxs] = vsValue ?? "";
            }
        }

        /// <summary>
        /// Carries the caller's inputs. Chart and Ymd select both the vs rows and the nstpr record,
        /// and FIbymd is the start date for the day count. The remaining fields are copied into the
        /// record, with UserId becoming its user name.
        /// </summary>
        public class SaveFromVsArgs
        {
            public string Chart { get; set; }
            public string Ymd { get; set; }
            public string FIbymd { get; set; }
            public string Saup { get; set; }
            public string Yuhyung { get; set; }
            public string Jinchal { get; set; }
            public string BsCode { get; set; }
            public string Suname { get; set; }
            public string Nai { get; set; }
            public string Sex { get; set; }
            public string UserId { get; set; }
        }

        /// <summary>
        /// Holds the slot arrays for one save; each array's length caps how many readings of that
        /// kind can be kept.
        /// </summary>
        private class VsTimeRecord
        {
            public string[] BpLow { get; set; }
            public string[] BpHigh { get; set; }
            public string[] Temperature { get; set; }
            public string[] Pulse { get; set; }
            public string[] Respire { get; set; }
            public string[] Urine { get; set; }
            public string[] Stool { get; set; }
            public string[] Drainage { get; set; }
            public string[] VsTime { get; set; }
            public string[] NurseSign { get; set; }
            public string[] Glucose { get; set; }
            public string[] BstTime { get; set; }

            /// <summary>
            /// Every slot starts as "", so slots that no row fills are written as empty strings,
            /// not nulls. The loop covers the four-slot arrays and checks the length of the
            /// three-slot ones.
            /// </summary>
            public VsTimeRecord()
            {
                BpLow = new string[4];
                BpHigh = new string[4];
                Temperature = new string[4];
                Pulse = new string[4];
                Respire = new string[4];
                Urine = new string[3];
                Stool = new string[3];
                Drainage = new string[3];
                VsTime = new string[4];
                NurseSign = new string[3];
                Glucose = new string[4];
                BstTime = new string[4];

                for (int xs = 0; xs <= 3; xs++)
                {
                    BpLow[xs] = "";
                    BpHigh[xs] = "";
                    Temperature[xs] = "";
                    Pulse[xs] = "";
                    Respire[xs] = "";
                    if (xs < Urine.Length) Urine[xs] = "";
                    if (xs < Stool.Length) Stool[xs] = "";
                    if (xs < Drainage.Length) Drainage[xs] = "";
                    VsTime[xs] = "";
                    if (xs < NurseSign.Length) NurseSign[xs] = "";
                    Glucose[xs] = "";
                    BstTime[xs] = "";
                }
            }
        }
    }
}
