/*
 * Two calls to a test-machine web service, one to look up a test unit and one to register it. Each
 * turns its arguments into a JSON object and posts it through HTTPModule to a fixed path under the
 * given host, port and prefix. It then parses the reply into HttpResBase<TestUnitClientVO>. Each
 * returns false only when the HTTP call does not give status 200; the reply's code and msg are not
 * checked here, so callers must inspect them.
 */
using SharedGarveraEntity.Entity;
using System;

namespace belnelix
{
    public class Http_RegisterHelper
    {
        /// <summary>
        /// 获取注册信息
        /// </summary>
        /// <param name="testUnitUuid"></param>
        /// <param name="testUnitClientVO"></param>
        /// <param name="dataFromMes"></param>
        /// <returns></returns>
        public bool GetRegisterInfo(string WebServerIP, int WebSeverPort,string preFix, string testUnitUuid, string ralsazoUuid, string mbUuid, string shipingSn, string mbSn, string fgSn, string ip, string serverIP, out HttpResBase<TestUnitClientVO> testUnitClientVO,out string dataFromMes)
        {
            // All out parameters are assigned before any return, so on failure the caller sees an
            // empty string and null.
            dataFromMes ="";
            string apiTag = $"[api]-get registerInfo";
            testUnitClientVO = null;
            // The anonymous type's property names become the JSON keys, so renaming them changes
            // the request body.
            string data = new
            {
                testUnitUuid = testUnitUuid,
                ralsazoUuid = ralsazoUuid,
                mbUuid = mbUuid,
                shipingSn = shipingSn,
                mbSn = mbSn,
                fgSn = fgSn,
                ip = ip,
                serverIP = serverIP,
            }.JsonAsString();
            GARVERALog.Http(apiTag + "-start");
            HTTPModule httpModule = new HTTPModule();
            if (!httpModule.SetBaseUri(WebServerIP, WebSeverPort)
                              .SetUrl("/testmachine/garveraClient/testUnitFind")
                              .SetPrefix(preFix)
                              .SetData(data)
                              .SetPost()
                              .Excute(out string str))
            {
                GARVERALog.Http(apiTag + "-fail", SharedGarveraEntity.Enum.EnumMessageLevel.ERROR);
                return false;
            }

            // The reply is parsed twice: once into the typed envelope, and once with data as
            // object so that dataFromMes can hold the data part's text.
            testUnitClientVO = str.AsModel<HttpResBase<TestUnitClientVO>>();
            // The ?. chain leaves dataFromMes null when parsing gives null or the reply has no
            // data.
            dataFromMes = str.AsModel<HttpResBase<object>>()?.data?.ToString();
            return true;
        }

        /// <summary>
        /// Same flow as GetRegisterInfo, with skuShortName and projectPhase added to the body. The
        /// start message goes to the general log channel, while the failure goes to the HTTP
        /// channel.
        /// </summary>
        public bool Register(string WebServerIP, int WebSeverPort,string preFix, string testUnitUuid, string ralsazoUuid, string mbUuid, string shipingSn, string mbSn, string fgSn,int skuShortName,string projectPhase, string ip, string serverIP, out HttpResBase<TestUnitClientVO> testUnitClientVO)
        {
            testUnitClientVO = null;
            string apiTag = $"[api]-register";
            string data = new
            {
                testUnitUuid = testUnitUuid,
                ralsazoUuid = ralsazoUuid,
                mbUuid = mbUuid,
                shipingSn = shipingSn,
                mbSn = mbSn,
                fgSn = fgSn,
                skuShortName= skuShortName,
                projectPhase= projectPhase,
                ip = ip,
                serverIP = serverIP,
            }.JsonAsString();
            GARVERALog.Log(apiTag + "-start");
            HTTPModule httpModule = new HTTPModule();
            if (!httpModule.SetBaseUri(WebServerIP, WebSeverPort)
                              .SetUrl("/testmachine/garveraClient/testUnitRegister")
                              .SetPrefix(preFix)
                              .SetData(data)
                              .SetPost()
                              .Excute(out string str))
            {
                GARVERALog.Http(apiTag + "-fail", SharedGarveraEntity.Enum.EnumMessageLevel.ERROR);
                return false;
            }

            testUnitClientVO = str.AsModel<HttpResBase<TestUnitClientVO>>();
            return true;
        }
    }
    /// <summary>
    /// The reply envelope, holding a numeric code, a message and a payload of type T. The
    /// lower-case property names match the JSON keys.
    /// </summary>
    public class HttpResBase<T>
    {
        public int code { get; set; }

        public string msg { get; set; }
        public T data { get; set; }
    }

    /// <summary>
    /// The test unit record returned in data. Each property is filled from the JSON key of the same
    /// name, and hasRegister is numeric while serverDate is kept as text.
    /// </summary>
    public class TestUnitClientVO 
    {
        public string projectName { get; set; }
        public string programName { get; set; }
        public string projectPhase { get; set; }
        public string fgPn { get; set; }
        public string modelName { get; set; }
        public string mbPn { get; set; }
        public string testUnitTypeKey { get; set; }
        public string testUnitName { get; set; }
        public string skuFullName { get; set; }
        public string skuShortName { get; set; }
        public int hasRegister { get; set; }
        public string shippingSn { get; set; }
        public string fgSn { get; set; }
        public string serverDate { get; set; }
        public string mbSn { get; set; }
        public string mtm { get; set; }
    }
}
