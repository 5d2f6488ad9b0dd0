/*
 * Keeps one value per asynchronous flow, stored in a ValueHolder inside an AsyncLocal; reading
 * before any set gives default(T).
 */
using System.Threading;

namespace DALLALIN.RMS.Common.Tasks
{
    public class ValueAccessor<T> : IValueAccessor<T>
    {
        public T Value
        {
            get
            {
                if (_asyncLocal.Value == null)
                {
                    return default(T);
                }
                else
                {
                    return _asyncLocal.Value.Value;
                }
            }
            set
            {
                if (_asyncLocal.Value == null)
                {
                    // The holder is created in the current flow; flows started afterwards share
                    // that same holder, so their later sets are seen here too.
                    _asyncLocal.Value = new ValueHolder<T>();
                }
                _asyncLocal.Value.Value = value;
            }
        }
        private AsyncLocal<ValueHolder<T>> _asyncLocal = new AsyncLocal<ValueHolder<T>>();

        public ValueAccessor() { }
    }
}
