/*
 * Payload given to each handler during one Send: the event name and an untyped data object.
 */
namespace DALLALIN.RMS.Common.EventsManager
{
    /// <summary>
    /// 事件消息：事件名与其数据
    /// </summary>
    public class MsgEventArgs : EventArgs
    {
        public string EventType { get; set; }

        public object Data { get; set; }
    }
}
