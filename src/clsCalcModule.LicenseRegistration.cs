/*
 * Static helpers on clsCalcModule that work through shared state in modCommon: the WSREC record
 * and the myCon connection, with WSREC.DBDir passed to every query. licenseAdd sends a fixed,
 * ordered list of code rows to plTableAdd, sets four WSREC fields, and writes them as one comma
 * list into the setup table. The other methods are lookups and small calculations: a Monday-based
 * week-of-month count, existence checks on the exerrorlist and it tables, a split of an amount
 * across two balances, and a code-to-label map. Every query builds its SQL text by splicing in
 * caller values after passing them through escapeSqlValue.
 */
using System;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Sends one of two fixed, ordered sequences of rows to plTableAdd, chosen by
        /// clsBaseList.Exists("청구", "LIC"). Along the way it sets EdiDir, Setup77, Setup127 and
        /// Setup113 on modCommon.WSREC, then joins those four values with commas and stores them in
        /// the setup row keyed by su_kwamok '00' and su_no '028'. Do not reorder the calls. Several
        /// combinations of the first four arguments are passed more than once with a different
        /// fifth argument. What is finally kept for such a combination depends on how plTableAdd
        /// treats a repeat.
        /// </summary>
        public static void licenseAdd(string dbYm)
        {
            // The fifth argument is a three-character prefix joined to a digit string. In this
            // method every call with "M" as the second argument uses a prefix starting with C, and
            // every call with "L" uses one starting with B. The five digits after the prefix go
            // with the prefix's number: 01 with 00685, 07 with 00681, 06 with 00680, 08 and 17
            // with 00682, 18 with 00683, and 05 with 00689.
            plTableAdd("0", "M", "B", "089", "C01" + "006852017101710303017920177", "", "", "");
            plTableAdd("0", "M", "B", "088", "C01" + "006852014101709296021120141", "", "", "");
            plTableAdd("0", "M", "B", "087", "C01" + "006852014101703278003120141", "", "", "");
            plTableAdd("0", "M", "B", "086", "C01" + "006852013101706113011920137", "", "", "");
            plTableAdd("0", "M", "B", "085", "C01" + "006852012101712276033620127", "", "", "");

            plTableAdd("0", "M", "L", "089", "C07" + "006812014101712122035920144", "", "", "");
            plTableAdd("0", "M", "L", "088", "C07" + "006812014101709296021120141", "", "", "");
            plTableAdd("0", "M", "L", "087", "C07" + "006812014101703278003120141", "", "", "");
            plTableAdd("0", "M", "L", "086", "C07" + "006812013101706113011920137", "", "", "");
            plTableAdd("0", "M", "L", "085", "C07" + "006812012101712276033620127", "", "", "");

            plTableAdd("0", "M", "D", "087", "C06" + "006802014101709296021020140", "", "", "");
            plTableAdd("0", "M", "D", "086", "C06" + "006802013101706113011920137", "", "", "");
            plTableAdd("0", "M", "D", "085", "C06" + "006802012101712276033620127", "", "", "");

            plTableAdd("0", "M", "N", "086", "C08" + "006822013101706113011920137", "", "", "");
            plTableAdd("0", "M", "N", "085", "C08" + "006822012101712276033620127", "", "", "");

            plTableAdd("0", "M", "T", "087", "C17" + "006822014101709016015320146", "", "", "");
            plTableAdd("0", "M", "W", "089", "C18" + "006832015101707295005420157", "", "", "");

            plTableAdd("0", "L", "B", "089", "B01" + "006852017101710303017920177", "", "", "");
            plTableAdd("0", "L", "B", "088", "B01" + "006852014101709296021120141", "", "", "");
            plTableAdd("0", "L", "B", "087", "B01" + "006852014101703278003120141", "", "", "");
            plTableAdd("0", "L", "B", "086", "B01" + "006852013101706113011920137", "", "", "");
            plTableAdd("0", "L", "B", "085", "B01" + "006852012101712276033620127", "", "", "");

            plTableAdd("0", "L", "D", "087", "B06" + "006802014101709296021020140", "", "", "");
            plTableAdd("0", "L", "D", "086", "B06" + "006802013101706113011920137", "", "", "");
            plTableAdd("0", "L", "D", "085", "B06" + "006802012101712276033620127", "", "", "");

            plTableAdd("0", "L", "N", "086", "B08" + "006822013101706113011920137", "", "", "");
            plTableAdd("0", "L", "N", "085", "B08" + "006822012101712276033620127", "", "", "");

            plTableAdd("0", "L", "T", "087", "B17" + "006822014101709016015320146", "", "", "");
            plTableAdd("0", "L", "W", "089", "B18" + "006832015101707295005420157", "", "", "");

            // Every call in this method whose first argument is "1" uses the 05 prefix and the
            // 00689 segment. Here the fifth argument is split into three literals, but the
            // concatenation yields one string of the same shape as the single-literal calls above.
            plTableAdd("1", "M", "B", "089", "C05"
                + "00689" + "2014101712122036020146", "", "", "");

            plTableAdd("1", "M", "B", "087", "C05"
                + "00689" + "2014101703278003220142", "", "", "");

            plTableAdd("1", "M", "B", "086", "C05"
                + "00689" + "2013101706113012020139", "", "", "");

            plTableAdd("1", "M", "B", "085", "C05"
                + "00689" + "2012101712276033720128", "", "", "");

            plTableAdd("1", "L", "B", "089", "B05"
                + "00689" + "2014101712122036020146", "", "", "");

            plTableAdd("1", "L", "B", "087", "B05"
                + "00689" + "2014101703278003220142", "", "", "");

            plTableAdd("1", "L", "B", "086", "B05"
                + "00689" + "2013101706113012020139", "", "", "");

            plTableAdd("1", "L", "B", "085", "B05"
                + "00689" + "2012101712276033720128", "", "", "");

            // This is the first place "090" appears as the fourth argument. Most of these "090"
            // combinations are passed again a few calls further down with a different digit
            // string.
            plTableAdd("0", "M", "B", "090", "C01" + "006852018101709188032320189", "", "", "");

            plTableAdd("0", "M", "L", "090", "C07" + "006812018101709188032320189", "", "", "");

            plTableAdd("0", "M", "N", "090", "C08" + "006822018101709188032320189", "", "", "");
            plTableAdd("0", "M", "T", "090", "C17" + "006822018101709188032320189", "", "", "");
            plTableAdd("0", "M", "W", "090", "C18" + "006832018101709188032320189", "", "", "");

            plTableAdd("0", "L", "B", "090", "B01" + "006852018101709188032320189", "", "", "");

            plTableAdd("0", "L", "N", "090", "B08" + "006822018101709188032320189", "", "", "");
            plTableAdd("0", "L", "T", "090", "B17" + "006822018101709188032320189", "", "", "");
            plTableAdd("0", "L", "W", "090", "B18" + "006832018101709188032320189", "", "", "");

            // These repeat "1","M","B","089" and "1","L","B","089", which were already passed near
            // the top with other digit strings.
            plTableAdd("1", "M", "B", "089", "C05"
                + "00689" + "2019101707031053320193", "", "", "");

            plTableAdd("1", "L", "B", "089", "B05"
                + "00689" + "2019101707031053320193", "", "", "");

            plTableAdd("0", "M", "D", "087", "C06"
                + "00680" + "2019101707031053520195", "", "", "");

            plTableAdd("0", "L", "D", "087", "B06"
                + "00680" + "2019101707031053520195", "", "", "");

            plTableAdd("0", "M", "B", "090", "C01"
                + "00685" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "L", "B", "090", "B01"
                + "00685" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "M", "L", "090", "C07"
                + "00681" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "M", "N", "090", "C08"
                + "00682" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "L", "N", "090", "B08"
                + "00682" + "2019101707031053420194", "", "", "");


            plTableAdd("0", "M", "T", "090", "C17"
                + "00682" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "L", "T", "090", "B17"
                + "00682" + "2019101707031053420194", "", "", "");


            plTableAdd("0", "M", "W", "090", "C18"
                + "00683" + "2019101707031053420194", "", "", "");

            plTableAdd("0", "L", "W", "090", "B18"
                + "00683" + "2019101707031053420194", "", "", "");


            // This is the third call with "0","M","L","090" in this method. Each earlier one
            // carries a different fifth argument.
            plTableAdd("0", "M", "L", "090", "C07"
                + "00681" + "2019101711182091620198", "", "", "");

            //< 신포괄타입 >
            if (Strings.Trim(modCommon.WSREC.Setup77).CompareTo("071") < 0)
                modCommon.WSREC.Setup77 = "070";

            // Setup127 is always "020" whichever branch runs. It becomes the third field of the
            // list written to the setup table at the end.
            modCommon.WSREC.Setup127 = "020";

            // The branch decides which later rows go to plTableAdd and which EdiDir and Setup113
            // values reach the final write. The true branch leaves EdiDir at "091" and Setup113 at
            // "091,092,092,092,091,091". The false branch leaves EdiDir at "090" and, after its
            // first field is rewritten, Setup113 at "091,092,092,092,089,090". Only the last
            // Setup113 assignment in each branch is the one folded into the UPDATE.
            if (clsBaseList.Exists("청구", "LIC"))
            {
                // In this branch the fourth argument moves up to "091" and "092". The M/B and L/B
                // "091" combinations come back later in the branch with other digit strings, so
                // the order of these calls matters.
                plTableAdd("1", "M", "B", "091", "C05"
                    + "00689" + "2020101712107008820200", "", "", "");

                plTableAdd("1", "L", "B", "091", "B05"
                    + "00689" + "2020101712107008820200", "", "", "");


                plTableAdd("0", "M", "B", "091", "C01"
                    + "00685" + "2020101712107009020203", "", "", "");

                plTableAdd("0", "L", "B", "091", "B01"
                    + "00685" + "2020101712107009020203", "", "", "");



                plTableAdd("0", "M", "D", "091", "C06"
                    + "00680" + "2021101702196002820215", "", "", "");

                plTableAdd("0", "L", "D", "091", "B06"
                    + "00680" + "2021101702196002820215", "", "", "");


                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2021101702196002820215", "", "", "");

                plTableAdd("0", "M", "N", "091", "C08"
                    + "00682" + "2021101703232003120219", "", "", "");

                plTableAdd("0", "L", "N", "091", "B08"
                    + "00682" + "2021101703232003120219", "", "", "");


                plTableAdd("0", "M", "T", "091", "C17"
                    + "00682" + "2021101703232003120219", "", "", "");

                plTableAdd("0", "L", "T", "091", "B17"
                    + "00682" + "2021101703232003120219", "", "", "");


                plTableAdd("0", "M", "W", "091", "C18"
                    + "00683" + "2021101703232003120219", "", "", "");

                plTableAdd("0", "L", "W", "091", "B18"
                    + "00683" + "2021101703232003120219", "", "", "");

                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2021101704233007020212", "", "", "");

                // "092" first appears here, for the D rows. The N and T rows reach "092" only
                // after the first Setup113 assignment below.
                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2021101709104018320217", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2021101709104018320217", "", "", "");


                //< 32. 촤대검색 KEY값 설정 >
                modCommon.WSREC.EdiDir = "091";

                //<이송처치료 촤대검색>
                modCommon.WSREC.Setup113 = "091,091,092,091,091,091";

                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2023101709016010520233", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2023101709016010520233", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2023101709016010520233", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2023101709016010520233", "", "", "");

                //<촤대> 포괄에 대한 키값 설정
                modCommon.WSREC.Setup113 = "091,092,092,092,091,091";

                // These pass again the B-row combinations already sent at the top of this branch,
                // now with a different digit string.
                plTableAdd("0", "L", "B", "091", "B01"
                    + "00685" + "2023101711086019820235", "", "", "");

                plTableAdd("0", "M", "B", "091", "C01"
                    + "00685" + "2023101711086019820235", "", "", "");

                plTableAdd("1", "L", "B", "091", "B05"
                    + "00689" + "2023101711086019920236", "", "", "");

                plTableAdd("1", "M", "B", "091", "C05"
                    + "00689" + "2023101711086020020239", "", "", "");

                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2024101701097000120249", "", "", "");

                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2024101701097000220240", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2024101701097000220240", "", "", "");


                plTableAdd("0", "L", "W", "091", "B18"
                    + "00683" + "2024101702065002220242", "", "", "");

                plTableAdd("0", "M", "W", "091", "C18"
                    + "00683" + "2024101702065002220242", "", "", "");


                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2024101702065002120241", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2024101702065002120241", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2024101702065002120241", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2024101702065002120241", "", "", "");


                // "0","M","L","091" is passed for the fourth time in this branch. Each time it
                // carries a new digit string.
                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2024101706249026320249", "", "", "");

                plTableAdd("1", "L", "B", "091", "B05"
                    + "00689" + "2024101707295050420240", "", "", "");

                plTableAdd("1", "M", "B", "091", "C05"
                    + "00689" + "2024101707295050420240", "", "", "");


                plTableAdd("0", "L", "B", "091", "B01"
                    + "00685" + "2024101707295050220248", "", "", "");

                plTableAdd("0", "M", "B", "091", "C01"
                    + "00685" + "2024101707295050220248", "", "", "");


                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2024101707295050320249", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2024101707295050320249", "", "", "");


                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2024101707295050220248", "", "", "");


                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2024101707295050320249", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2024101707295050320249", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2024101707295050320247", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2024101707295050320247", "", "", "");


                plTableAdd("0", "L", "W", "091", "B18"
                    + "00683" + "2024101707295050220248", "", "", "");

                plTableAdd("0", "M", "W", "091", "C18"
                    + "00683" + "2024101707295050220248", "", "", "");
            }
            else
            {
                // In the false branch the B rows stay at "090" and the "1" rows stay at "089". D,
                // N and T rows still reach "092", W rows stay at "090", and M/L goes to "091" only
                // near the end of the branch.
                plTableAdd("0", "M", "L", "090", "C07" + "00681" + "2021101704233006920210", "", "", "");

                plTableAdd("0", "L", "D", "092", "B06"
                + "00680" + "2021101709104018220216", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2021101709104018220216", "", "", "");

                plTableAdd("1", "L", "B", "089", "B05" + "00689" + "2022101706089039220220", "", "", "");
                plTableAdd("1", "M", "B", "089", "C05" + "00689" + "2022101706089039220220", "", "", "");

                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2022101706089039120229", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2022101706089039120229", "", "", "");

                plTableAdd("0", "L", "B", "090", "B01"
                    + "00685" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "M", "B", "090", "C01"
                    + "00685" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "M", "L", "090", "C07"
                    + "00681" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "L", "N", "090", "B08"
                    + "00682" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "M", "N", "090", "C08"
                    + "00682" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "L", "T", "090", "B17"
                    + "00682" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "M", "T", "090", "C17"
                    + "00682" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "L", "W", "090", "B18"
                    + "00683" + "2022101706089039020228", "", "", "");

                plTableAdd("0", "M", "W", "090", "C18"
                    + "00683" + "2022101706089039020228", "", "", "");

                //< 32. 촤대검색 KEY값 설정 >
                modCommon.WSREC.EdiDir = "090";

                //<이송처치료 촤대검색>
                modCommon.WSREC.Setup113 = "090,090,092,090,089,090";

                // In this branch the N and T rows are sent with "092" after earlier "090" calls
                // for the same letters.
                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2023101709016010420232", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2023101709016010420232", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2023101709016010420232", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2023101709016010420232", "", "", "");

                //<촤대> 포괄에 대한 키값 설정
                modCommon.WSREC.Setup113 = "090,092,092,092,089,090";

                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2024101706249026220248", "", "", "");

                // Strings.Mid is 1-based, so starting at position 4 keeps everything from the
                // first comma on. That replaces only the leading three-character field. Example:
                // "090,092,092,092,089,090" becomes "091,092,092,092,089,090". This depends on the
                // first field being exactly three characters long.
                modCommon.WSREC.Setup113 = "091" + Strings.Mid(modCommon.WSREC.Setup113, 4);

                plTableAdd("1", "L", "B", "089", "B05"
                    + "00689" + "2024101707295050120247", "", "", "");

                plTableAdd("1", "M", "B", "089", "C05"
                    + "00689" + "2024101707295050120247", "", "", "");


                plTableAdd("0", "L", "B", "090", "B01"
                    + "00685" + "2024101707295049820242", "", "", "");

                plTableAdd("0", "M", "B", "090", "C01"
                    + "00685" + "2024101707295049820242", "", "", "");


                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2024101707295049920243", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2024101707295049920243", "", "", "");


                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2024101707295050020246", "", "", "");


                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2024101707295049920243", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2024101707295049920243", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2024101707295049920241", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2024101707295049920241", "", "", "");


                plTableAdd("0", "L", "W", "090", "B18"
                    + "00683" + "2024101707295049820242", "", "", "");

                plTableAdd("0", "M", "W", "090", "C18"
                    + "00683" + "2024101707295049820242", "", "", "");

                // These repeat the "1" B combinations with "089" a third time in this branch. The
                // same goes for the B01, D, L, N, T and W calls that follow.
                plTableAdd("1", "L", "B", "089", "B05"
                    + "00689" + "2025101705272026220252", "", "", "");

                plTableAdd("1", "M", "B", "089", "C05"
                    + "00689" + "2025101705272026220252", "", "", "");


                plTableAdd("0", "L", "B", "090", "B01"
                    + "00685" + "2025101705238026320253", "", "", "");

                plTableAdd("0", "M", "B", "090", "C01"
                    + "00685" + "2025101705238026320253", "", "", "");


                plTableAdd("0", "L", "D", "092", "B06"
                    + "00680" + "2025101705238026520255", "", "", "");

                plTableAdd("0", "M", "D", "092", "C06"
                    + "00680" + "2025101705238026520255", "", "", "");


                plTableAdd("0", "M", "L", "091", "C07"
                    + "00681" + "2025101705238026420254", "", "", "");


                plTableAdd("0", "L", "N", "092", "B08"
                    + "00682" + "2025101705238026520255", "", "", "");

                plTableAdd("0", "M", "N", "092", "C08"
                    + "00682" + "2025101705238026520255", "", "", "");


                plTableAdd("0", "L", "T", "092", "B17"
                    + "00682" + "2025101705238026520253", "", "", "");

                plTableAdd("0", "M", "T", "092", "C17"
                    + "00682" + "2025101705238026520253", "", "", "");


                plTableAdd("0", "L", "W", "090", "B18"
                    + "00683" + "2025101705238026320253", "", "", "");

                plTableAdd("0", "M", "W", "090", "C18"
                    + "00683" + "2025101705238026320253", "", "", "");
            }

            // Setup77 is overwritten here regardless of the earlier comparison. The list written
            // below therefore always has "072" as its second field.
            modCommon.WSREC.Setup77 = "072";

            //< setup table 의 su_value 를 수정해준다 키값을 설정했으니.. >
            string nstr = modCommon.WSREC.EdiDir
                + "," + modCommon.WSREC.Setup77
                + "," + modCommon.WSREC.Setup127
                + "," + modCommon.WSREC.Setup113;

            // The list is EdiDir, Setup77, Setup127 and then the six Setup113 fields. After the
            // true branch it reads "091,072,020,091,092,092,092,091,091". After the false branch
            // it reads "090,072,020,091,092,092,092,089,090".
            string sql;

            // The "\n" pieces only break the statement across lines. An UPDATE whose WHERE clause
            // matches no row changes nothing, and this method does not check for that case.
            sql = " UPDATE setup SET ";
            sql += "\n" + " su_value = '" + nstr + "' ";
            sql += "\n" + " WHERE su_kwamok = '00' ";
            sql += "\n" + " AND su_no = '028' ";

            // The statement runs on the shared connection with WSREC.DBDir, the same pattern the
            // lookups below use with My_SELECT. Nothing from the call is inspected afterwards.
            modCommon.My_EXECUTE(modCommon.myCon, sql, Convert.ToString(modCommon.WSREC.DBDir));

        }


        /// <summary>
        /// Weeks start on Monday. Week 1 is the week that contains the 1st, whether it is full or
        /// partial. The method walks from day 1 toward the target day, keeping a weekday counter
        /// from 1 (Monday) to 7 (Sunday) that comes from DateAndTime.Weekday with
        /// FirstDayOfWeek.Monday.
        /// </summary>
        public static int weekOfMonthFromDate(System.DateTime nDate)
        {
            //< PURPOSE: Returns the week of the month from a given date >

            int nMonthFirstDayOfWeek;
            // The value from NalsuGaesan2 is used only as the upper bound of the loop.
            int nLastDayOfMonth;
            int nWeek;
            int nDay;

            // Determine the first day of the week for Day 1 of the month.
            nMonthFirstDayOfWeek = DateAndTime.Weekday(new DateTime(nDate.Year, nDate.Month, 1), Microsoft.VisualBasic.FirstDayOfWeek.Monday);

            // Determine the last day of the month.
            nLastDayOfMonth = modCommon.NalsuGaesan2(nDate.Year, nDate.Month);

            // Initialize variables.
            nWeek = 1;

            // Loop through the remaining days of the month and add one
            // to the variable(nWeek) every time 'nMonthFirstDayOfWeek'
            // is greater than 7.
            for (nDay = 1; nDay <= nLastDayOfMonth; nDay++)
            {

                // The check comes before the counter moves. The counter is then advanced for the
                // following day, so the target day's own weekday never pushes it into the next
                // week. A target on the 1st returns 1 at once.
                if (nDay == nDate.Day)
                {
                    break;
                }

                // Example: the month starts on a Wednesday (counter 3) and the target is the 6th.
                // Days 1 to 4 move the counter to 4, 5, 6 and 7. Day 5 makes it 8, which wraps it
                // to 1 and sets the week to 2. The loop breaks at day 6 and returns 2.
                nMonthFirstDayOfWeek = nMonthFirstDayOfWeek + 1;

                if (nMonthFirstDayOfWeek > 7)
                {
                    nWeek = nWeek + 1;
                    nMonthFirstDayOfWeek = 1;
                }
            }

            return nWeek;
        }


        /// <summary>
        /// Matches any eel_yscode and throws away the eel_auto value.
        /// </summary>
        public static bool eelExist(string Chart, string Yuhyung, string errorCode)
        {
            double eelAuto = 0;
            return eelExist(Chart, Yuhyung, errorCode, ref eelAuto, "");

        }

        /// <summary>
        /// Matches any eel_yscode, but returns the eel_auto value to the caller through eelAuto.
        /// </summary>
        public static bool eelExist(string Chart, string Yuhyung, string errorCode, ref double eelAuto)
        {
            return eelExist(Chart, Yuhyung, errorCode, ref eelAuto, "");
        }

        /// <summary>
        /// Returns true when at least one row in exerrorlist matches the chart, yuhyung and error
        /// code, plus ysCode when one is given. A row with eel_dc = '1' never counts. On a match,
        /// eelAuto gets that row's eel_auto. With no match, eelAuto is reset to 0 and the method
        /// returns false.
        /// </summary>
        public static bool eelExist(string Chart, string Yuhyung, string errorCode, ref double eelAuto, string ysCode)
        {
            bool functionReturnValue = default(bool);
            //< PURPOSE: Exerrorlist Table에 해당 차트에 대해서 해당 심사그룹에 대해서 해당 심사항목에 대한 심사오류
            //<          레코드가 존재하는 지를 확인하기 위한 함수 >

            //< ysCode -->> 그룹의 자동보정액 등록이 필요할경우 값을 넣어준다 >

            DataTable dt;

            string SQL = " SELECT * FROM exerrorlist "
                + " WHERE eel_chart = '" + escapeSqlValue(Chart) + "' "
                + " AND eel_yuhyung = '" + escapeSqlValue(Yuhyung) + "' "
                + " AND eel_errorcode = '" + escapeSqlValue(errorCode) + "' ";

            // Strings.Trim turns null into "", so a null or whitespace-only ysCode leaves
            // eel_yscode out of the filter.
            if (Strings.Trim(ysCode).CompareTo("") != 0)
            {
                SQL = SQL
                    + " AND eel_yscode = '" + escapeSqlValue(ysCode) + "' ";
            }


            // Under SQL comparison rules a NULL eel_dc also fails "<> '1'", so such rows are
            // excluded as well.
            SQL += " AND eel_dc <> '1' ";

            dt = modCommon.My_SELECT(modCommon.myCon, SQL, Convert.ToString(modCommon.WSREC.DBDir));

            if (dt.Rows.Count < 1)
            {
                eelAuto = 0;
                functionReturnValue = false;
            }
            else
            {
                // The query has no ORDER BY. When several rows match, eel_auto comes from
                // whichever row the database returns first.
                eelAuto = Conversions.ToDouble(dt.Rows[0]["eel_auto"]);
                functionReturnValue = true;
            }

            if (dt != null) { dt.Dispose(); dt = null; }

            return functionReturnValue;
        }



        /// <summary>
        /// Leaves Yuhyung blank, so reInExIndex is never set, and discards it.
        /// </summary>
        public static string reIbwonIndexSeek(string Chart, string Ibymd, string Teymd, string Startymd, string Endymd)
        {
            string Yuhyung = "";
            string reInExIndex = "";
            return reIbwonIndexSeek(Chart, Ibymd, Teymd, Startymd, Endymd, Yuhyung, ref reInExIndex);
        }

        /// <summary>
        /// Passes Yuhyung through but discards the reInExIndex result.
        /// </summary>
        public static string reIbwonIndexSeek(string Chart, string Ibymd, string Teymd, string Startymd, string Endymd, string Yuhyung)
        {
            string reInExIndex = "";
            return reIbwonIndexSeek(Chart, Ibymd, Teymd, Startymd, Endymd, Yuhyung, ref reInExIndex);
        }

        /// <summary>
        /// Returns a two-character flag string. The first character covers the admission date and
        /// the second the discharge date. Each is "0" unless the date equals the matching range
        /// bound and reIbwonCheck then finds another stay.
        /// </summary>
        public static string reIbwonIndexSeek(string Chart, string Ibymd, string Teymd, string Startymd, string Endymd, string Yuhyung, ref string reInExIndex)
        {
            string functionReturnValue = null;
            //< PURPOSE : 재원여부를 확인 >
            //< Yuhyung -->>> 등록구분이 일치하는지 확인 하고싶은경우 값을 넣어준다 Blank 면 확인하지 않음 >
            //< reInExIndex -->>> 재원일자, 퇴원일자에 대해 등록구분이 다르면 ='0' 이임 값을 반환받기 위해서 reInExIndex 변수를 선언해준다 >

            //< CHART -->>> CHART번호
            //< Ibymd -->>> 입원일자
            //< TEYMD -->>> 퇴원일자
            //< Startymd -->>> 특정 범위내에 있는지 확인하고자 하는 시작 일자
            //< Endymd  -->>> 특정 범위내에 있는지 확인하고자 하는  종료 일자 >

            string TempBuff1 = "0";
            string TempBuff2 = "0";

            //< 첫날 안에 있는지 확인 >
            if (Strings.Trim(Ibymd).CompareTo(Strings.Trim(Startymd)) == 0)
            {
                // This runs only when the admission date is the start of the range. It looks for
                // another stay of the chart that ended on that day.
                TempBuff1 = reIbwonCheck(Chart, Ibymd, Ibymd, "1", Yuhyung, ref reInExIndex);
            }

            //< 마지막날 안에 있는지 확인 >
            if (Strings.Trim(Teymd).CompareTo(Strings.Trim(Endymd)) == 0)
            {
                // This looks for another stay that started on the discharge date. reInExIndex is
                // shared with the call above, so when both run and both find a row with Yuhyung
                // given, this call's result is the one left.
                TempBuff2 = reIbwonCheck(Chart, Ibymd, Teymd, "2", Yuhyung, ref reInExIndex);
            }

            // Example: Ibymd equals Startymd and a row is found, but Teymd differs from Endymd.
            // The result is "1" + "0" = "10". When neither date matches its bound, the result is
            // "00".
            functionReturnValue = TempBuff1 + TempBuff2;
            return functionReturnValue;
        }


        /// <summary>
        /// Checks with index "1", meaning stays that ended on Ymd, with no Yuhyung comparison.
        /// </summary>
        public static string reIbwonCheck(string Chart, string Ibymd, string Ymd)
        {
            string ibTeIndex = "1";
            string Yuhyung = "";
            string reInExIndex = "";

            return reIbwonCheck(Chart, Ibymd, Ymd, ibTeIndex, Yuhyung, ref reInExIndex);
        }

        /// <summary>
        /// A blank index falls back to "1" before delegating. Any non-blank value other than "1" is
        /// treated by the full overload as a discharge check.
        /// </summary>
        public static string reIbwonCheck(string Chart, string Ibymd, string Ymd, string ibTeIndex)
        {
            string Yuhyung = "";
            string reInExIndex = "";

            if (Strings.Trim(ibTeIndex).CompareTo("") == 0)
            {
                ibTeIndex = "1";
            }

            return reIbwonCheck(Chart, Ibymd, Ymd, ibTeIndex, Yuhyung, ref reInExIndex);
        }

        /// <summary>
        /// Same as the overload above, but also compares Yuhyung. The reInExIndex result is
        /// discarded.
        /// </summary>
        public static string reIbwonCheck(string Chart, string Ibymd, string Ymd, string ibTeIndex, string Yuhyung)
        {
            string reInExIndex = "";

            if (Strings.Trim(ibTeIndex).CompareTo("") == 0)
            {
                ibTeIndex = "1";
            }

            return reIbwonCheck(Chart, Ibymd, Ymd, ibTeIndex, Yuhyung, ref reInExIndex);
        }


        /// <summary>
        /// Returns "1" when the chart has another stay touching Ymd in the chosen direction, and
        /// "0" otherwise. When Yuhyung is given and a row is found, it also sets reInExIndex.
        /// </summary>
        public static string reIbwonCheck(string Chart, string Ibymd, string Ymd, string ibTeIndex, string Yuhyung, ref string reInExIndex)
        {
            string functionReturnValue = null; //< 반환값 > ('0') 이면 해당 레코드 없음  ('1') 이면 해당 레코드 있음 >

            DataTable dt;
            string SQL = "";
            string IBYMD = "";

            //< Ibymd -->>> 입원일자 >
            //< Ymd -->>> 입원일자 or 퇴원일자 >
            //< ibTeIndex -->>> 입원일자에대해 확인하고자 할경우에는 ='1' 퇴원일자에 대해 확인하고자 하면 ='2' 디폴트는 '1' >
            //< Yuhyung -->>> 등록구분코드 Blank 이면 조회하지 않음 >
            //< 파라메타에 값이 없을 경우엔 "0"을 반환 >
            //< reInExIndex -->>> 재원일자, 퇴원일자에 대해 등록구분이 다르면 ='0' 이임 값을 반환받기 위해서 reInExIndex 변수를 선언해준다 >

            if (Strings.Trim(ibTeIndex).CompareTo("") == 0)
            {
                ibTeIndex = "1";
            }

            // A blank Ymd returns "0" without querying, and reInExIndex keeps whatever the caller
            // passed in.
            if (Strings.Trim(Ymd).CompareTo("") == 0)
            {
                functionReturnValue = "0";
            }
            else
            {
                SQL = " SELECT it_chart, it_ibymd, it_teymd FROM it "
                    + " WHERE it_chart = '" + escapeSqlValue(Chart) + "' ";

                // Index "1" finds stays that ended on Ymd but did not start on it. Any other index
                // finds stays that started on Ymd but did not end on it. A stay that both starts
                // and ends on Ymd is excluded in both cases.
                if (Strings.Trim(ibTeIndex).CompareTo("1") == 0)
                {
                    SQL = SQL
                        + " AND it_ibymd <> '" + escapeSqlValue(Ymd) + "' "
                        + " AND it_teymd = '" + escapeSqlValue(Ymd) + "' ";
                }
                else
                {
                    SQL = SQL
                        + " AND it_teymd <> '" + escapeSqlValue(Ymd) + "' "
                        + " AND it_ibymd = '" + escapeSqlValue(Ymd) + "' ";
                }


                dt = modCommon.My_SELECT(modCommon.myCon, SQL, Convert.ToString(modCommon.WSREC.DBDir));

                if (dt.Rows.Count < 1)
                {
                    functionReturnValue = "0";
                }
                else
                {
                    // The admission date of the first row returned, trimmed, is what goes to
                    // IchModel.GetYuhyung together with the chart and Ymd.
                    IBYMD = Strings.Trim(Convert.ToString(dt.Rows[0]["it_ibymd"] + ""));

                    if (Strings.Trim(Yuhyung).CompareTo("") != 0)
                    {
                        // An equal registration type sets reInExIndex to "0" and a different one
                        // sets "1". A blank Yuhyung leaves reInExIndex unchanged.
                        if (Strings.Trim(Yuhyung).CompareTo(IchModel.GetYuhyung(Chart, IBYMD, Ymd)) == 0)
                        {
                            reInExIndex = "0";
                        }
                        else
                        {
                            reInExIndex = "1";
                        }
                    }

                    // The result is "1" whenever a row exists, regardless of the Yuhyung
                    // comparison.
                    functionReturnValue = "1";
                }
                if (dt != null) { dt.Dispose(); dt = null; }
            }
            return functionReturnValue;
        }


        /// <summary>
        /// Looks for a stay of the chart whose it_teymd equals the given Ibymd. Because the filter
        /// is an equality on the input, a hit returns the input value as stored and trimmed. No hit
        /// returns "". The result shows whether a stay ended on that day.
        /// </summary>
        public static string teymdSeek(string Chart, string Ibymd)
        {
            string functionReturnValue = null;

            DataTable dt;
            string SQL = " SELECT it_teymd FROM it "
                + " WHERE it_chart = '" + escapeSqlValue(Chart) + "' "
                + " AND it_teymd = '" + escapeSqlValue(Ibymd) + "' ";

            dt = modCommon.My_SELECT(modCommon.myCon, SQL, Convert.ToString(modCommon.WSREC.DBDir));

            if (dt.Rows.Count < 1)
            {
                functionReturnValue = "";
            }
            else
            {
                functionReturnValue = Strings.Trim(Convert.ToString(dt.Rows[0]["it_teymd"] + ""));
            }
            if (dt != null) { dt.Dispose(); dt = null; }

            return functionReturnValue;
        }

        /// <summary>
        /// Takes acctKumak first out of cashYongKumak and then out of cashKumak, reducing both in
        /// place. Any part neither balance covers is dropped. Example: acct 10000, cashYong 3000,
        /// cash 5000 leaves cashYong 0, then 7000 remains, so cash becomes 0. A second example:
        /// acct 4000, cashYong 3000, cash 5000 ends with cashYong 0 and cash 4000.
        /// </summary>
        public static void cashAcctSplit(double acctKumak, ref double cashKumak, ref double cashYongKumak)
        {
            double effAcctKumak = acctKumak;

            // A balance that is zero or negative is skipped and left as it is.
            if (cashYongKumak > 0)
            {
                if (cashYongKumak >= effAcctKumak)
                {
                    cashYongKumak = cashYongKumak - effAcctKumak;
                    effAcctKumak = 0;
                }
                else
                {
                    effAcctKumak = effAcctKumak - cashYongKumak;
                    cashYongKumak = 0;
                }
            }
            if (cashKumak > 0)
            {
                if (cashKumak >= effAcctKumak)
                {
                    cashKumak = cashKumak - effAcctKumak;
                    effAcctKumak = 0;
                }
                else
                {
                    effAcctKumak = effAcctKumak - cashKumak;
                    cashKumak = 0;
                }
            }
        }

        /// <summary>
        /// Maps the trimmed codes "01" to "05" to fixed labels. Any other code, including null
        /// (which Strings.Trim turns into ""), gives "".
        /// </summary>
        public static string getResGubunName(string qlfRestrictCd)
        {
            string functionReturnValue = null;

            //< PURPOSE : 자격박탈코드에 따른 명칭을 반환해준다 >

            switch (Strings.Trim(qlfRestrictCd))
            {
                case "01":
                    {
                        functionReturnValue = "무자격자";
                        break;
                    }

                case "02":
                    {
                        functionReturnValue = "보험료체납 급여제한자";
                        break;
                    }

                case "03":
                    {
                        functionReturnValue = "외국인.재외국민 보험료체납 급여제한자";
                        break;
                    }

                case "04":
                    {
                        functionReturnValue = "사망자";
                        break;
                    }

                case "05":
                    {
                        functionReturnValue = "국외이민자";
                        break;
                    }

                default:
                    {
                        functionReturnValue = "";
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Null becomes "". Other values go through MySqlHelper.EscapeString, which escapes quote
        /// and backslash characters for use inside the single-quoted literals these queries build.
        /// </summary>
        private static string escapeSqlValue(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

    }

}
