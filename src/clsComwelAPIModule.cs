using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

public class clsComwelAPIModule
{
    internal static string apiBaseUrl = "https://apix.comwel.or.kr";
    internal static int apiPort = 443;

    /// <summary>
    /// 원본 팀에서 내려받은 javascript 코드의 base64 인코딩 함수가 유니코드 문자 지원을 보장하지 못하여 추가한 것입니다.
    /// 따라서, 원본 JS코드의 암호화 함수 출력과 이 함수의 출력을 일치시키기 위해 인코딩 로직을 다르게 구현한 것입니다.
    /// </summary>
    /// <param name="originString"></param>
    /// <returns></returns>
    public static string base64Encoding(string originString)
    {
        return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(originString));
    }

    /// <summary>
    /// Sends a POST request with JSON content and the API credential headers, and returns the response text.
    /// </summary>
    /// <param name="apiSubUrl">(required) This is an API URL, like "/api/opmc/gaejF?". "h2_yoyang" is an API URL.</param>
    /// <param name="apiKey">(required) API KEY to use an API.</param>
    /// <param name="pinCd">(required) PIN CD to use an API.</param>
    /// <param name="hospitalNo">(required) Hospital number registered with HIRA.</param>
    /// <param name="saeopjaDrno">(required) Business person or doctor number registered in HIRA. For example, '81'</param>
    /// <param name="sendData">JSON or XML String. This is an API input value.</param>
    /// <param name="responseData">JSON or XML String. This is an API output value.</param>
    /// <returns>An API is successful, It returns TRUE. It returns FALSE when any error occurred.</returns>
    public static bool comwelAPISend(string apiSubUrl, string apiKey, string pinCd, string hospitalNo, string saeopjaDrno, string sendData, ref string responseData)
    {
        string fullUrl = apiBaseUrl + apiSubUrl;
        responseData = "";
        var requestObj = Interaction.CreateObject("Winhttp.WinHttpRequest.5.1", "");
        try
        {
            var reqObj = requestObj;
            NewLateBinding.LateCall(reqObj, null, "open", [
                "POST",
                fullUrl
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "setRequestHeader", [
                "Content-Type",
                "application/json"
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "setRequestHeader", [
                "API_KEY",
                apiKey
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "setRequestHeader", [
                "PIN_CD",
                pinCd
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "setRequestHeader", [
                "HOSPITAL_NO",
                hospitalNo
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "setRequestHeader", [
                "SAEOPJA_DRNO",
                saeopjaDrno
            ], null, null, null, true);
            NewLateBinding.LateCall(reqObj, null, "send", [
                sendData
            ], null, null, null, true);

            reqObj = null;
            
            responseData = Conversions.ToString(NewLateBinding.LateGet(requestObj, null, "responseText", [], null, null, null));
            int httpStatus = Conversions.ToInteger(NewLateBinding.LateGet(requestObj, null, "status", [], null, null, null));
            return httpStatus >= 200 && httpStatus < 300;
        }
        catch (Exception ex)
        {
            modCommon.Msg(ex.Message);
            return false;
        }
    }
}
