/*
 * Generic contract exposing one readable and writable value of type T.
 */
namespace DALLALIN.RMS.Common.Tasks
{
    public interface IValueAccessor<T>
    {
        T Value { get; set; }
    }
}
