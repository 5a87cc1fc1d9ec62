/*
 * Holds one positioned text element of a custom name sticker (coordinates, text, font size,
 * barcode flag) and builds it either from a DataRow, reading only the columns that exist, or from
 * a JSON array. The DataRow constructor is what turns rows read back from stored XML into these
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using ComBase; //항상 상위에

namespace lanviNix
{
    /// <summary>
    /// 이미지 커스텀 출력 구조체
    /// </summary>
    public struct CustomNamePrintModel
    {
        // X,Y 좌표
        public float xValue;
        public float yValue;

        // 네임의 text
        public string text;

        // 폰트 크기
        public int fontSize;

        // 바코드 사용 여부
        public bool barCode;

        public bool hasEdit;

        public CustomNamePrintModel(DataRow dRc)
        {
            // Resets every field first, so hasEdit, which no column sets, starts as false.
            this = default(CustomNamePrintModel);
            var getValueByColumn = new Func<object, object>(
                f =>
                {
                    // A column absent from the row's table yields null instead of throwing, so
                    // older or partial tables still load.
                    if (!dRc.Table.Columns.Contains("" + f))
                    {
                        return null;
                    }

                    return dRc["" + f];
                }
            );
            
            xValue = getValueByColumn("xValue").Val<float>();
            yValue = getValueByColumn("yValue").Val<float>();
            text = Conversions.ToString(getValueByColumn("text"));
            fontSize = getValueByColumn("fontSize").Val<int>();
            barCode = getValueByColumn("barCode").Val<bool>();
        }


        public static IEnumerable<CustomNamePrintModel> ParseToEnumerable(string json)
        {
            object dynObj = JsonConvert.DeserializeObject(json,
                typeof(IEnumerable<CustomNamePrintModel>));

            // A null deserialization result becomes an empty sequence.
            return (IEnumerable<CustomNamePrintModel>) dynObj ?? Enumerable.Empty<CustomNamePrintModel>();
        }
    }
}
