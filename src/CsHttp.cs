/*
 * Sends HTTP requests. Post writes a string body with the configured content type and returns the
 * response text. On any failure it shows the error text through modCommon.Msg and returns "err".
 * Get builds a query string and downloads the response with the configured encoding, which falls
 * back to UTF-8.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using lanviNix;

namespace lanviNix;
public class CsHttp
{
    private readonly Encoding encoding;
    private readonly string contentType;

    public CsHttp(Encoding encoding = null, string contentType = "application/json")
    {
        if (encoding == null)
        {
            encoding = Encoding.UTF8;
        }

        this.encoding = encoding;
        this.contentType = contentType;
    }

    public string Post(string uriStr, string jsonString)
    {
        // Stays empty unless a response or error body is read, so callers see either the body or
        // "err".
        string responseString = "";

        var request = WebRequest.Create(uriStr);
        request.ContentType = contentType;
        request.Method = "POST";

        try
        {
            // request body
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(jsonString);
                streamWriter.Flush();
                streamWriter.Close();

                // response
                try
                {
                    using (var response = request.GetResponse().GetResponseStream())
                    {
                        using (var reader = new StreamReader(response))
                        {
                            responseString = reader.ReadToEnd();
                        }
                    }
                }
                catch (WebException e)
                {
                    ProjectData.SetProjectError(e);
                    var ex = e;

                    // On an HTTP error status the server's error body is read first, so the
                    // message shown contains the server's explanation rather than being empty.
                    if (ex.Response != null)
                    {
                        using (var errorResponse = ex.Response)
                        {
                            using (var reader = new StreamReader(errorResponse.GetResponseStream()))
                            {
                                responseString = reader.ReadToEnd();
                            }
                        }
                    }

                    modCommon.Msg(responseString);
                    // The body was already shown, so the caller only gets the "err" marker and
                    // can't tell an HTTP error from a transport failure.
                    responseString = "err";
                    ProjectData.ClearProjectError();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    modCommon.Msg(ex.ToString());
                    responseString = "err";
                    ProjectData.ClearProjectError();
                }
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            modCommon.Msg(ex.ToString());
            responseString = "err";
            ProjectData.ClearProjectError();
        }

        return responseString;
    }

    public string Get(string uriStr, params string[] queryString)
    {
        // The query parts are joined with "&" after a "?". For example, "/api" with "x=1" and
        // "y=2" becomes "/api?x=1&y=2". With no parts, the URI still ends in "?". Exceptions from
        // Get are not caught here.
        string uri = uriStr + string.Format("?{0}", Strings.Join(queryString, "&"));
        return new WebClient { Encoding = encoding }.DownloadString(uri);
    }
}
