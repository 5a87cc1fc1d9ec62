/*
 * Reads an A/S contract record from the cpm database and turns it into a CpmAsDto. ValidAs then
 * compares today's date with the stop, end-of-use and contract-end dates to decide whether the
 * program may run or update. All dates are yyyyMMdd strings, so string CompareTo orders them the
 * same way as the dates.
 */
using System;
using cspModels;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class CpmAsRepository
    {
        public static CpmAsDto GetAsModel(string yoyangkiho)
        {
            using (var server = new CsMariaServer("cpm"))
            {
                // Joins cs with asa on the code and sorts by asa_startymd descending, so the first
                // row is the contract that started last. curdate() makes NowYmd the database
                // server's date, not the client's.
                var sql = $@"
SELECT curdate() AS cdate, cs_lymd, cs_jungji, cs_etc15, asa_startymd, asa_endymd FROM cpm.cs, cpm.asa 
WHERE cs_gubun = '001' 
AND cs_code = asa_code 
AND cs_code = '{MySqlHelper.EscapeString(yoyangkiho + "")}' 
ORDER BY asa_startymd DESC ";

                using (var reader = server.GetReader(sql))
                {
                    if (reader.Read())
                    {
                        var asModel = new CpmAsDto
                        {
                            NowYmd = Strings.Format(reader["CDate"], "yyyyMMdd"),
                            AsLymd = (reader["cs_lymd"] + "").Trim(),
                            JungjiYmd = (reader["cs_jungji"] + "").Trim(),
                            UseClick = (reader["cs_etc15"] + "").Trim() != "1",
                            AsSymd = (reader["asa_startymd"] + "").Trim(),
                            AsEymd = (reader["asa_endymd"] + "").Trim(),
                        };

                        // A blank end date defaults to one year after the start, e.g. start
                        // 20240315 gives end 20250315.
                        if (asModel.AsEymd == "")
                        {
                            asModel.AsEymd = modCommon.getDate(asModel.AsSymd).AddYears(1).ToString("yyyyMMdd");
                        }

                        // A non-blank cs_lymd earlier than the contract end replaces it, so the
                        // earlier of the two limits is used.
                        if (asModel.AsLymd != "" && asModel.AsLymd.CompareTo(asModel.AsEymd) < 0)
                        {
                            asModel.AsEymd = asModel.AsLymd;
                        }

                        return asModel;
                    }

                    // Null means no matching record; callers must handle it before calling
                    // ValidAs.
                    return null;
                }
            }
        }
    }

    public class CpmAsDto
    {
        private string _NowYmd;
        private string _AsLymd;
        private string _JungjiYmd;
        private string _AsSymd;
        private string _AsEymd;
        private bool _UseClick;

        public CpmAsDto()
        {
        }

        public string NowYmd
        {
            get => _NowYmd;
            set => _NowYmd = value;
        }

        public string AsLymd
        {
            get => _AsLymd;
            set => _AsLymd = value;
        }

        public string JungjiYmd
        {
            get => _JungjiYmd;
            set => _JungjiYmd = value;
        }

        public string AsSymd
        {
            get => _AsSymd;
            set => _AsSymd = value;
        }

        public string AsEymd
        {
            get => _AsEymd;
            set => _AsEymd = value;
        }

        public bool UseClick
        {
            get => _UseClick;
            set => _UseClick = value;
        }

        /// <summary>
        /// Checks are tried in order: UseClick, then JungjiYmd, then AsLymd, then the one-month
        /// window around AsEymd. Blank stop dates are skipped. The Run results can still set
        /// errMessage as a warning, so a message does not mean failure.
        /// </summary>
        public CpmAsType ValidAs(ref string errMessage)
        {
            if (!UseClick == true)
            {
                errMessage = "프로그램 실행에 실패하였습니다.\r\n 담당자와 통화하시길 바랍니다.";
                return CpmAsType.CantRun;
            }
            else if (NowYmd.CompareTo(JungjiYmd) > 0 & JungjiYmd != "")
            {
                return CpmAsType.CantUpdate;
            }
            else if (NowYmd.CompareTo(AsLymd) > 0 & AsLymd != "")
            {
                errMessage = " 고객님은 현재 사용종료 되어있습니다.!!\r\n melnono(주)로 연락바랍니다.!!\r\n 대 표 번 호 : ☎ 1500-0000 ";
                return CpmAsType.CantUpdate;
            }
            else
            {
                var dtSymd = modCommon.getDate(this.AsEymd);
                var dSymdM1 = dtSymd.AddMonths(-1);
                var curYmd = dSymdM1.ToString("yyyyMMdd");
                // Adding a month to 9999-12-31 would go past DateTime.MaxValue, so that date is
                // used as it is.
                var dSymdP1 = System.DateTime.Compare(dtSymd, new DateTime(9999, 12, 31)) == 0
                    ? dtSymd.ToString("yyyyMMdd")
                    : dtSymd.AddMonths(1).ToString("yyyyMMdd");

                // With AsEymd 20240315: the window runs from 20240215 (curYmd) to 20240415
                // (dSymdP1). Today 20240301 returns Run with a reminder. Today 20240320 returns
                // Run with an expiry warning. Today 20240416 returns CantUpdate. Today 20240415
                // matches no branch and returns Run with no message.
                if (NowYmd.CompareTo(dSymdP1) > 0)
                {
                    errMessage = $" A/S계약이 만료된지 한달이 지났습니다.!!{Environment.NewLine}" +
                             $" 더이상 업그레이드 할수없습니다.!!{Environment.NewLine}" +
                             $" melnono(주)로 연락바랍니다.!!{Environment.NewLine}" +
                             $" 대 표 번 호 : ☎ 1500-0000 ";

                    return CpmAsType.CantUpdate;
                }
                else if (NowYmd.CompareTo(curYmd) > 0 && NowYmd.CompareTo(AsEymd) < 0)
                {
                    errMessage = $" 다음 A/S계약일자는 {dtSymd:yyyy년 MM월 dd일}입니다.!!{Environment.NewLine}" +
                        $" A/S계약일자가 한달이상 초과하면 더이상 업그레이드 할수없습니다.!!";

                    return CpmAsType.Run;
                }
                else if (NowYmd.CompareTo(AsEymd) >= 0 && NowYmd.CompareTo(dSymdP1) < 0)
                {
                    errMessage = $" A/S계약이 만료되었습니다.!!{Environment.NewLine}" +
                             $" A/S계약일자가 한달이상 초과하면{Environment.NewLine}" +
                             $" 더이상 업그레이드 할수없습니다.!!{Environment.NewLine}" +
                             $" melnono(주)로 연락바랍니다.!!{Environment.NewLine}" +
                             $" 대 표 번 호 : ☎ 1500-0000 ";

                    return CpmAsType.Run;
                }

                return CpmAsType.Run;
            }
        }
    }
}
