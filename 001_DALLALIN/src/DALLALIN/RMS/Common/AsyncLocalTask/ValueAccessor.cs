/*
 * Stores one T per asynchronous flow in a static AsyncLocal shared by every ValueAccessor<T> with
 * that T.
 */
using System.Threading;

namespace DALLALIN.RMS.Common.AsyncLocalTask
{
    public class ValueAccessor<T> : IValueAccessor<T>
    {
        private static AsyncLocal<ValueHolder<T>> _asyncLocal = new AsyncLocal<ValueHolder<T>>();

        public T Value
        {
            get => _asyncLocal.Value == null ? default : _asyncLocal.Value.Value;
            set
            {
                if(_asyncLocal.Value == null)
                {
                    _asyncLocal.Value = new ValueHolder<T>();
                }
                // Writes into the shared holder, so other flows already holding it see the new
                // value.
                _asyncLocal.Value.Value = value;
            }
        }
    }

    public class ValueHolder<T>
    {
        public T Value { get; set; }
    }
}
