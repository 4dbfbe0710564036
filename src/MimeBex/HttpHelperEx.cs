/*
 * Turns an HttpItem into one HttpWebRequest and gathers its status and body into an HttpResult.
 * GetHtml writes the request body when there is one, then hands the response to Fill. An error
 * status arrives as a WebException that still carries a response, and it goes through Fill the
 * same way. The item's Encoding both encodes the posted text and decodes the answer.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace MimeBex
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class HttpItem
    {
        public string URL { get; set; }
        public string Method { get; set; } = "GET";
        public string Postdata { get; set; }
        public PostDataType PostDataType { get; set; } = PostDataType.String;
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public string ContentType { get; set; }
        /// <summary>
        /// Milliseconds, as HttpWebRequest takes them.
        /// </summary>
        public int Timeout { get; set; } = 100000;
        /// <summary>
        /// Milliseconds allowed for each read or write on the request and response streams; Timeout
        /// covers getting those streams.
        /// </summary>
        public int ReadWriteTimeout { get; set; } = 30000;
    }

    /// <summary>
    /// 返回结果
    /// </summary>
    public class HttpResult
    {
        public HttpStatusCode StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string Html { get; set; }
    }

    /// <summary>
    /// Makes one HTTP request. A failed request never throws: its result carries the server's
    /// status, or no status and the error's message when no answer came.
    /// </summary>
    public class HttpHelperEx
    {
        public HttpResult GetHtml(HttpItem item)
        {
            var result = new HttpResult();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(item.URL);
                request.Method = item.Method;
                request.Timeout = item.Timeout;
                request.ReadWriteTimeout = item.ReadWriteTimeout;
                request.ContentType = item.ContentType;
                // With a null Postdata nothing is written and ContentLength is left unset.
                if (item.Postdata != null && item.Method != "GET")
                {
                    byte[] body = item.Encoding.GetBytes(item.Postdata);
                    // ContentLength is a byte count: "héllo" in UTF-8 is 6 bytes for 5 characters.
                    request.ContentLength = body.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    Fill(result, response, item.Encoding);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (response)
                {
                    Fill(result, response, item.Encoding);
                }
            }
            catch (Exception ex)
            {
                result.StatusDescription = ex.Message;
                result.Html = ex.Message;
            }
            return result;
        }

        private static void Fill(HttpResult result, HttpWebResponse response, Encoding encoding)
        {
            result.StatusCode = response.StatusCode;
            result.StatusDescription = response.StatusDescription;
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                result.Html = reader.ReadToEnd();
            }
        }
    }
}
