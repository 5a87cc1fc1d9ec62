using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using ComBase; //항상 상위에
using lanviNix;

namespace lanviNix
{
    /// <summary>
    /// 네임스티커 출력을 위한 도구
    /// </summary>
    public class CustomNamePrintRepository
    {
        /// <summary>
        /// 기본형 컬럼 생성
        /// </summary>
        private static DataTable CreateDataTable()
        {
            var dT = new DataTable("customnp")
            {
                Columns =
                {
                    {"text", typeof(string)},
                    {"xValue", typeof(float)},
                    {"yValue", typeof(float)},
                    {"fontSize", typeof(int)},
                    {"barCode", typeof(bool)},
                }
            };

            return dT;
        }

        public CustomNamePrintRepository()
        {
        }


        /// <summary>
        /// 구조체을 DataTable에 행을 추가
        /// </summary>
        /// <param name="dT">구조체를 가질 DataTable</param>
        /// <param name="np">추가 할 구조체</param>
        private static void AddRowDataTable(DataTable dT, CustomNamePrintModel np)
        {
            DataRow dR = dT.NewRow();

            dR["text"] = np.text;
            dR["xValue"] = np.xValue;
            dR["yValue"] = np.yValue;
            dR["fontSize"] = np.fontSize;
            dR["barCode"] = np.barCode;


            dT.Rows.Add(dR);
        }

        /// <summary>
        /// DataTable을 구조체로 변환 후 리스트에 담아 반환
        /// </summary>
        /// <param name="dT">구조체로 변환할 DataTable</param>
        /// <returns>List<CustomNamePrintModel> 반환</returns>
        private static List<CustomNamePrintModel> GetStructList(DataTable dT)
        {
            var npList = new List<CustomNamePrintModel>();

            foreach (DataRow dR in dT.Rows)
            {
                var np = new CustomNamePrintModel(dR); //dataRow -> struct 변환              
                npList.Add(np);
            }

            return npList;
        }

        /// <summary>
        /// CustomNamePrintModel 리스트를 XML String으로 반환
        /// </summary>
        /// <param name="npList">List<CustomNamePrintModel></param>
        /// <returns></returns>
        public static string GetXml_FromNpList(List<CustomNamePrintModel> npList)
        {
            var table = CreateDataTable();

            //List<CustomNamePrintModel> -> DataTable 변환
            foreach (var np in npList)
            {
                AddRowDataTable(table, np);
            }

            //DataTable -> XML String 값 생성
            string xmlStr = null;
            using (StringWriter stw = new StringWriter())
            {
                table.WriteXml(stw, XmlWriteMode.WriteSchema);
                xmlStr = stw.ToString();
            }

            return xmlStr;
        }


        /// <summary>
        /// XML String를 CustomNamePrintModel 리스트로 반환
        /// </summary>
        /// <param name="xmlStr">XML 값</param>
        /// <returns></returns>
        public static List<CustomNamePrintModel> GetNpList_FromXml(string xmlStr)
        {
            if (string.IsNullOrWhiteSpace(xmlStr))
                return new List<CustomNamePrintModel>();

            //xml 문자열 to xml 객체 변환
            var strReader = new StringReader(xmlStr);
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            //xml 객체 to datatable로 변환
            var table = new DataTable();
            table.ReadXml(XmlReader.Create(strReader, settings));
            //datatable -> struct 리스트로 변환
            var npList = GetStructList(table);


            return npList;
        }

        /// <summary>
        /// basList에 스티커 구조체를 xml 형식으로 변경 후 저장 된 구조체 리스트를 반환
        /// </summary>
        /// <param name="code">bl_code</param>
        /// <returns></returns>
        public static List<CustomNamePrintModel> GetNpListByCode(string code)
        {
            string safeCode = code?.Replace("\\", "\\\\").Replace("'", "''");
            var sql = $@"AND bl_gubun = 'CustomNameBandPrint' AND bl_code = '{safeCode}' ";
            string xmlStr = BaseListData.GetModel("bl_etc1", sql).etc1?.Trim();

            return GetNpList_FromXml(xmlStr);
        }

        /// <summary>
        /// Base_List 테이블에 bl_gubun, bl_code에 해당하는 Data 저장
        /// </summary>
        /// <param name="code"></param>
        /// <param name="xmlStr"></param>
        public static void Save(string code, string xmlStr)
        {
            clsBaseList.Replace("CustomNameBandPrint", code, "", xmlStr);
        }
    }
}
