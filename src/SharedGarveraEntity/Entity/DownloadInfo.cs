/*
 * Describes one download: its identity, type, status and result, byte counts, source URL and a
 * message.
 */
using System;

namespace SharedGarveraEntity.Entity
{
    public class DownloadInfo
    {
        public string id;
        public EnumDownloadStatus DownStatus { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }

        public EnumDownloadType TypeName { get; set; }

        public EnumDownloadResult DownloadResult { get; set; }
        /// <summary>
        /// Both sizes are Int64, so byte counts past Int32's 2 GB limit still fit.
        /// </summary>
        public Int64 TotalSize { get; set; }
        public Int64 CurrentSize { get; set; }

        public string Url { get; set; }
        public string Msg { get; set; }
    }
}
