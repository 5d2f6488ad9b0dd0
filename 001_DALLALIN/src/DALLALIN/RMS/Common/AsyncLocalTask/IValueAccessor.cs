/*
 * Declares a readable and writable value slot, typed by T.
 */
namespace DALLALIN.RMS.Common.AsyncLocalTask
{
    public interface IValueAccessor<T>
    {
        public T Value { get; set; }
    }
}
