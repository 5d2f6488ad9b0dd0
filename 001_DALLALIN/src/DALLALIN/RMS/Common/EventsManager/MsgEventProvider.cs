/*
 * Keeps a list of async handlers per event name, guarded by one lock. Register and UnRegister edit
 * the lists, and Send takes a snapshot and then awaits each handler in turn outside the lock.
 * EventsManager exposes one shared instance for the whole process.
 */
namespace DALLALIN.RMS.Common.EventsManager
{
    /// <summary>
    /// 事件分发器：按事件名登记接收者，发送时依次调用（IsDispatchLast 的接收者排在最后，IsOnce 的调用一次后移除）
    /// </summary>
    public class MsgEventProvider
    {
        public delegate Task AsyncEventHandler<TEventArgs>(object sender, TEventArgs e);

        private readonly Dictionary<string, List<MsgReceiver>> _receivers = new Dictionary<string, List<MsgReceiver>>();

        public void Register(string eventType, object receiver, AsyncEventHandler<MsgEventArgs> handler, bool isOnce = false, bool isDispatchLast = false)
        {
            lock (_receivers)
            {
                if (!_receivers.TryGetValue(eventType, out var list))
                {
                    _receivers[eventType] = list = new List<MsgReceiver>();
                }
                list.Add(new MsgReceiver { ReceiverObj = receiver, IsOnce = isOnce, IsDispatchLast = isDispatchLast, appEventHandler = handler });
            }
        }

        public void UnRegister(string eventType, object receiver)
        {
            lock (_receivers)
            {
                if (_receivers.TryGetValue(eventType, out var list))
                {
                    // Receivers are matched by reference equality, so every handler of that
                    // receiver for the event is removed.
                    list.RemoveAll(r => r.ReceiverObj == receiver);
                }
            }
        }

        public async Task Send(string eventType, object data)
        {
            List<MsgReceiver> targets;
            lock (_receivers)
            {
                // An event with no registered list completes at once.
                if (!_receivers.TryGetValue(eventType, out var list)) return;
                // OrderBy is stable, so registration order is kept within each group, and handlers
                // with false come before handlers with true.
                targets = list.OrderBy(r => r.IsDispatchLast).ToList();
                // One-time handlers are removed before they run, so a handler that fails is still
                // gone, and a nested Send will not run it again.
                list.RemoveAll(r => r.IsOnce);
            }
            var args = new MsgEventArgs { EventType = eventType, Data = data };
            // Because the loop runs on the snapshot, handlers can register or unregister without
            // deadlock, and those changes take effect from the next Send.
            foreach (var receiver in targets)
            {
                try
                {
                    // Handlers run one after another. A failure is logged, and the next handler
                    // still runs.
                    await receiver.appEventHandler(receiver.ReceiverObj, args);
                }
                catch (Exception ex)
                {
                    LogUtil.Error(ex, $"事件 {eventType} 处理失败");
                }
            }
        }
    }

    /// <summary>
    /// 全局事件入口
    /// </summary>
    public static class EventsManager
    {
        public static MsgEventProvider MsgEvent { get; } = new MsgEventProvider();
    }
}
