/*
 * Declares the command-line options the tool accepts, for the CommandLineParser library to fill
 * into one object per launch. Each property carries an Option attribute whose long name is the
 * switch text. An absent switch takes the listed Default, so the identifier options come back as
 * empty strings, the run count as 1 and the system error code as 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Security.Principal;
using CommandLine;
using CommandLine.Text;
namespace belnelix.Entity
{
    /// <summary>
    /// 参数实体
    /// </summary>
    public class GarveraOptionEntity
    {

        [Option("MOUTPUT", HelpText = "garvera tool external output path to save useful generated files such as log, screenshot and result file")]

        public string MOUTPUT { get; set; }//garvera app外部输出目录，主要结果文件会拷贝一份到此目录下。

        /// <summary>
        /// Separator ';' splits one value into several, so MINPUT a.json;b.json yields two entries.
        /// </summary>
        [Option("MINPUT",
           Separator = ';',
            HelpText = "garvera tool input config paths")]
        public IEnumerable<string> MINPUT { get; set; }//garvera app外部输入用户输入启动配置文件路径，可以是方案文件 节点文件（后续待定）。

        /// <summary>
        /// Parsed into the shared control-code enum; EXECUTE applies when the switch is absent.
        /// </summary>
        [Option("MCTRL",
             Default = SharedGarveraEntity.Enum.GarveraControlCodeEnum.EXECUTE,
            HelpText = "garvera tool control command: 1 STOP, 2 PAUSE, 3 RESUME")]
        public SharedGarveraEntity.Enum.GarveraControlCodeEnum MCTRL { get; set; }


        [Option("MSTATE",
           Default = SharedGarveraEntity.Enum.GarveraTaskStatusEnum.Ready,
        HelpText = "garvera task execute state: 1 Ready, 2 Working")]
        public SharedGarveraEntity.Enum.GarveraTaskStatusEnum MSTATE { get; set; }

        /// <summary>
        /// The switch name MOPTUUID differs from the property name MOPTID: callers pass the former
        /// and code reads the latter. The node, task, device and unit options below follow the same
        /// pattern.
        /// </summary>
        [Option("MOPTUUID",
            Default = "",
          HelpText = "model opertion uuid")]
        public string MOPTID { get; set; }

        [Option("MNODEUUID",
            Default = "",
          HelpText = "model node uuid")]
        public string MNODEID { get; set; }

        [Option("MTASKCODE",
          Default = "",
        HelpText = "test task code")]
        public string MTASKID { get; set; }

        /// <summary>
        /// Defaults to 1 when the switch is absent.
        /// </summary>
        [Option("MTIMES",
          Default = 1,
          HelpText = "task current times")]
        public int MTIMES { get; set; }

        [Option("MDEVICEUUID",
            Default = "",
          HelpText = "device uuid")]
        public string MDEVICEID { get; set; }

        [Option("MDEVICETYPE",
          Default = SharedGarveraEntity.Enum.DeviceTypeEnum.TEST_MACHINE,
        HelpText = "device type")]
        public SharedGarveraEntity.Enum.DeviceTypeEnum MDEVICETYPE { get; set; }

        [Option("MUNITUUID",
          Default = "",
        HelpText = "unit uuid")]
        public string MUNITID { get; set; }

        /// <summary>
        /// Parsed into the shared failure-action enum; STOPANDFREEZE applies when the switch is
        /// omitted.
        /// </summary>
        [Option("MFAILUREACT",
           Default = SharedGarveraEntity.Enum.FailureActionEnum.STOPANDFREEZE,
         HelpText = "failure action:1：StopAndFreeze(default)，2：StopAndDebug，3：Continue")]
        public SharedGarveraEntity.Enum.FailureActionEnum MFAILUREACT { get; set; }

        [Option("MSYSERRORCODE",
          Default = 0,
        HelpText = "System Error Code")]
        public int MSYSERRORCODE { get; set; }      //系统错误码，一般情况下为0，如果系统出现mbv无法处理的问题，则重新启动的时候传入对应的系统错误码

    }

}
