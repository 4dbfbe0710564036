/*
 * Defines exit codes as static int fields, each with a Description attribute holding readable
 * text. Success is 0, failures run from 225 to 233, and server cancel is 255, so every code fits
 * in one byte.
 */
using System;
using System.ComponentModel;

namespace SharedGarveraEntity.Entity
{
    public class GarveraErrorCodeEntity
    {
        [Description("Success Exit")]
         public static int SUCCESS = 0;

        [Description("Invalid Argument")]
        public static int INVALID_ARGUMENT = 225;

        [Description("Invalid config")]
        public static int INVALID_CONFIG = 226;

        [Description("Process Exception")]
        public static int PROCESS_EXCEPTION = 227;

        [Description("Process Terminate")]
        public static int PROCESS_TERMINATE = 228;

        [Description("Process Timeout")]
        public static int PROCESS_TIMEOUT = 229;

        [Description("Executable Not Exist")]
        public static int EXECUTABLE_NOT_EXIST = 230;

        [Description("Task Initialization failed")]
        public static int TEST_TASK_MODEL_INIT_FAIL = 231;

        [Description("Task model ignore")]
        public static int TEST_TASK_MODEL_IGNORE = 232;

        [Description("Task unknown error")]
        public static int TEST_TASK_MODEL_UNKNOWN = 233;

        /// <summary>
        /// 255 stands apart from the 225–233 block, so range checks must test for it on its own.
        /// </summary>
        [Description("Task server cancle")]
        public static int TEST_TASK_MODEL_SERVERCANCLE = 255;
    }
}
