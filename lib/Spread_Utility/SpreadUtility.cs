// Spread_Utility: reads an EMR form's field values out of a spread into the form's XML.
using System;
using System.Xml;
using FarPoint.Win.Spread;

namespace Spread_Utility
{
    public static class SpreadUtility
    {
        /// <summary>
        /// Returns the form XML with each field element's Value attribute set to the text
        /// of the first-sheet cell whose Tag is the element's name. A tagged cell with no element gets a new one (Row and Col
        /// 1-based); with no form XML the root is F&lt;mrfCode&gt;. Line breaks are kept as [VBCRLF].
        /// </summary>
        public static string GetInnerXml(FpSpread spread, string mrfCode, string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            XmlElement root = null;
            if (!string.IsNullOrWhiteSpace(xml))
            {
                doc.LoadXml(xml);
                root = doc.DocumentElement;
            }
            if (root == null)
            {
                root = doc.CreateElement(XmlConvert.EncodeLocalName("F" + mrfCode));
                doc.AppendChild(root);
            }
            if (spread == null || spread.Sheets.Count == 0) return doc.InnerXml;

            var sheet = spread.Sheets[0];
            for (int r = 0; r < sheet.RowCount; r++)
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    var cell = sheet.Cells[r, c];
                    var name = cell.Tag as string;
                    if (string.IsNullOrWhiteSpace(name)) continue;
                    name = name.Trim();
                    XmlElement element = null;
                    foreach (XmlNode node in root.ChildNodes)
                        if (node is XmlElement e && string.Equals(e.LocalName, XmlConvert.EncodeLocalName(name), StringComparison.OrdinalIgnoreCase))
                        {
                            element = e;
                            break;
                        }
                    if (element == null)
                    {
                        element = doc.CreateElement(XmlConvert.EncodeLocalName(name));
                        element.SetAttribute("Row", (r + 1).ToString());
                        element.SetAttribute("Col", (c + 1).ToString());
                        root.AppendChild(element);
                    }
                    element.SetAttribute("Value", (cell.Text ?? "").Replace("\r\n", "[VBCRLF]").Replace("\n", "[VBCRLF]"));
                }
            return doc.InnerXml;
        }
    }
}
