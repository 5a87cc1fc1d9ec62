/*
 * Holds one ttsorder row as ten trimmed strings, read by the DataRow constructor from the matching
 * tts_ columns.
 */
using System;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// A default instance leaves every field null; only the constructor guarantees non-null
    /// strings.
    /// </summary>
    public struct TtsOrderModel
    {
      public string time;
      public string chart;
      public string suname;
      public string ymd;
      public string jinchal;
      public string jinchalmyung;
      public string etc1;
      public string etc2;
      public string etc3;
      public string etc4;
  
      public TtsOrderModel(DataRow dRc)
      {
        // Missing columns come back as null, so a narrow column list in the SELECT still builds
        // the struct.
        Func<string, object> dGet = colNm =>
        {
          if (!dRc.Table.Columns.Contains(colNm))
            // 해당 컬럼이 없으면 NULL 처리...
            return null;

          return dRc[colNm];
        };
      
        // Appending "" maps null and DBNull to "" before Trim, so " 123 " becomes "123" and a NULL
        // tts_time becomes "".
        time = Strings.Trim(Conversions.ToString(dGet("tts_time") + ""));
        chart = Strings.Trim(Conversions.ToString(dGet("tts_chart") + ""));
        suname = Strings.Trim(Conversions.ToString(dGet("tts_suname") + ""));
        ymd = Strings.Trim(Conversions.ToString(dGet("tts_ymd") + ""));
        jinchal = Strings.Trim(Conversions.ToString(dGet("tts_jinchal") + ""));
        jinchalmyung = Strings.Trim(Conversions.ToString(dGet("tts_jinchalmyung") + ""));
        etc1 = Strings.Trim(Conversions.ToString(dGet("tts_etc1") + ""));
        etc2 = Strings.Trim(Conversions.ToString(dGet("tts_etc2") + ""));
        etc3 = Strings.Trim(Conversions.ToString(dGet("tts_etc3") + ""));
        etc4 = Strings.Trim(Conversions.ToString(dGet("tts_etc4") + ""));
      }
    }
}
