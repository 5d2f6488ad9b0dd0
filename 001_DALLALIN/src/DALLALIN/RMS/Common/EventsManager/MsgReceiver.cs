/*
 * Holds one subscription entry: the receiving object, the async handler to call with MsgEventArgs,
 * and two flags kept as plain properties. There is no logic here, so what the flags do depends on
 * the code that reads them.
 */
namespace DALLALIN.RMS.Common.EventsManager
{
    public class MsgReceiver
    {
        private object _receiver;
        private bool isOnce;
        private bool isDispatchLast;
        public MsgEventProvider.AsyncEventHandler<MsgEventArgs> appEventHandler;

        public object ReceiverObj
        {
            get
            {
                return _receiver;
            }

            set
            {
                _receiver = value;
            }
        }

        public bool IsOnce
        {
            get
            {
                return isOnce;
            }

            set
            {
                isOnce = value;
            }
        }

        public bool IsDispatchLast
        {
            get
            {
                return isDispatchLast;
            }

            set
            {
                isDispatchLast = value;
            }
        }
    }
}
