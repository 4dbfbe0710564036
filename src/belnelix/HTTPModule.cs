/*
 * A chained HTTP request builder. Each setter stores one part on the instance and returns the same
 * object, so a caller chains base URI, path, optional prefix, body and method, then calls Excute.
 * Excute joins these into a URL and sends the body through HttpHelperEx, using OutTime for both
 * timeouts. It logs the URL, body and response through GARVERALog.Http and reports success only
 * for status 200. One instance holds one request configuration, and the SetData overloads keep
 * Data and DataStr in step.
 */
using MimeBex;
using SharedGarveraEntity.Enum;
using System.Net;
using System.Text;

namespace belnelix
{
    /// <summary>
    /// http client
    /// </summary>
    public class HTTPModule
    {
        /// <summary>
        /// uri
        /// </summary>
        public string BaseUri { get; set; } = null;
        /// <summary>
        /// url
        /// </summary>
        public string Url { get; set; } = null;

        /// <summary>
        /// http 方法
        /// </summary>
        public EnumHttpMethod HttpMethod { get; set; } = EnumHttpMethod.Get;
        /// <summary>
        /// ref http.ContentType
        /// </summary>
        public string ContentType { get; set; } = "application/json";


        /// <summary>
        /// 默认超时 5秒
        /// </summary>
        public int OutTime { get; private set; } = 5000;


        /// <summary>
        /// 数据
        /// </summary>
        public byte[] Data { get; set; } = null;
        /// <summary>
        /// 字符串数据
        /// </summary>
        public string DataStr { get; private set; } = null;

        /// <summary>
        /// Optional path segment that Excute puts between the base URI and Url; it has no default
        /// value.
        /// </summary>
        public string Prefix { get; private set; }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public HTTPModule SetData(string data)
        {
            // Both forms are stored because Excute sends DataStr, not the byte array.
            this.Data = Encoding.UTF8.GetBytes(data);
            this.DataStr = data;
            return this;
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public HTTPModule SetData(byte[] data)
        {
            this.Data = data;
            // Decoded as UTF-8 so that Excute, which posts DataStr, sends this body; byte
            // sequences that are not valid UTF-8 are replaced during decoding and do not
            // round-trip.
            this.DataStr = Encoding.UTF8.GetString(data);
            return this;
        }

        /// <summary>
        /// 设置基础uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public HTTPModule SetBaseUri(string uri)
        {
            this.BaseUri = uri;
            return this;
        }
        /// <summary>
        /// 设置请求
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public HTTPModule SetUrl(string uri)
        {
            this.Url = uri;
            return this;
        }

        /// <summary>
        /// 设置超时
        /// <para>单位ms</para>
        /// </summary>
        /// <param name="milSecond"></param>
        /// <returns></returns>
        public HTTPModule SetOutTime(int milSecond)
        {
            // Used for both Timeout and ReadWriteTimeout in Excute; the value is stored without
            // any range check.
            this.OutTime = milSecond;
            return this;
        }
        /// <summary>
        /// 设置get方法
        /// </summary>
        /// <returns></returns>
        public HTTPModule SetGet()
        {
            this.HttpMethod = EnumHttpMethod.Get;
            return this;
        }
        /// <summary>
        ///  设置Post方法
        /// </summary>
        /// <returns></returns>
        public HTTPModule SetPost()
        {
            this.HttpMethod = EnumHttpMethod.Post;
            return this;
        }
        /// <summary>
        /// url前缀
        /// </summary>
        /// <param name="profix"></param>
        /// <returns></returns>
        public HTTPModule SetPrefix(string profix)
        {
            this.Prefix = profix;
            return this;
        }

        /// <summary>
        /// 运行请求
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool Excute(out string result)
        {
            // Stays empty on every non-200 outcome.
            result = "";

            string url = "";
            // Example: Prefix "api" and Url "/testmachine/x" give "/api//testmachine/x", which the
            // Replace below turns into "/api/testmachine/x".
            if (Prefix.Null()) url = $"/{Url}";
            else
            {
                url = $"/{Prefix}/{Url}";
            }
            // A single left-to-right pass over non-overlapping pairs, so three slashes in a row
            // become two, not one.
            url = url.Replace("//", "/");

            string uri = BaseUri + url;
            // Without a base URI, Url is used as given: the prefix and slash handling are dropped,
            // so Url must then be a complete address.
            if (BaseUri.Null())
            {
                uri = Url;
            }
            HttpHelperEx httpHelper = new HttpHelperEx();
            // The enum name is upper-cased, giving "GET" or "POST", and the body is always sent as
            // a UTF-8 string.
            HttpItem item = new HttpItem()
            {
                URL = uri,
                Postdata = DataStr,
                Method = $"{HttpMethod}".ToUpper(),
                PostDataType = PostDataType.String,
                ContentType = ContentType,
                Encoding = Encoding.UTF8,
                ReadWriteTimeout = OutTime,
                Timeout = OutTime
            };

            GARVERALog.Http($"url:{uri}");
            if (DataStr.NotNull())
            {
                GARVERALog.Http ($"dat:{DataStr}");
            }
            HttpResult httpResult = httpHelper.GetHtml(item);
            GARVERALog.Http($"res:{httpResult.StatusCode}-{httpResult.StatusDescription}-{httpResult.Html}");

            // Only exactly 200 counts as success; another 2xx code such as 201 also returns false
            // with an empty result.
            if (httpResult.StatusCode == HttpStatusCode.OK)
            {
                result = httpResult.Html;
                return true;

            }
            else return false;


        }

        /// <summary>
        /// 设置uri端口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public HTTPModule SetBaseUri(string url, int port)
        {
            if (url.Null())
            {
                this.BaseUri = "";
            }
            else
            {
                if (port > 0)
                {
                    this.BaseUri = $"http://{ url}:{port}";
                }
                else
                {
                    this.BaseUri = $"http://{ url}";
                }
            }
            return this;
        }


    }
}
