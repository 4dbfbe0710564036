/*
 * A plain holder for one event: its EventTypeEnum, its time, and six string fields from Level to
 * ParamInfo, with no checks on any value.
 */
using System;

namespace belnelix.Helper
{
    /// <summary>
    /// One system event as SystemNotifyEventHelper reports it.
    /// </summary>
    public class EventDefinedClass
    {
        public EventTypeEnum EventType { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Level { get; set; }
        public string EventSource { get; set; }
        public string EventId { get; set; }
        public string EventTask { get; set; }
        public string GeneralInfo { get; set; }
        public string ParamInfo { get; set; }
    }
}
