/*
 * Fetches the body of a web endpoint as a string, sending the current Windows credentials. Any
 * failure becomes a message box and an empty string.
 */
using Microsoft.VisualBasic;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;


namespace lanviNix
{
    /// <summary>オープンAPIに繋ごうぜ！！</summary>
    public class CsOpenAPI
    {
        /// <summary>指定したオープンAPIから情報を取得する</summary>
        public static String GetValue(String URL, String Method = "GET")
        {
            String result;
            // Creation sits outside the try, so a malformed URL throws to the caller instead of
            // showing the message.
            WebRequest request = WebRequest.Create(URL);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = Method;
            try
            {
                //webから返答を取得
                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    result = reader.ReadToEnd();
                    // Cleanup the streams and the response.
                    reader.Close();
                    dataStream.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                // GetResponse also throws for HTTP error statuses, so those end up here too. The
                // message includes the full exception text.
                modCommon.Msg(string.Format("OPEN API SERVER에 연결하지 못했습니다.\r\n==오류내용==\r\n{0}", ex), MessageBoxButtons.OK, 1);
                result = "";
            }
            return result;
        }

    }
}
